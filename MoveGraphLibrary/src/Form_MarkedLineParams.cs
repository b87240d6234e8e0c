/*
 * Lets the user edit a MarkedLine passed in by the caller: whether it shows a line, markers or
 * both, the pen's width, color and dash style, and the marker type, size and color. Each control
 * and drawn area is wrapped in an object kept by a Mover. Mouse down, move and up are routed
 * through that mover, so the user can drag and resize the layout, and short clicks on the style
 * rectangle or on a marker cell change the line. On load the layout is restored from the current
 * user's registry or else built by DefaultView, and it is saved again whenever the form closes.
 * The constructor must run first, because it creates the mover, the control arrays and the sample
 * points that the layout code uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;


namespace MoveGraphLibrary
{
    /// <summary>Form to define parameters of <see cref="MarkedLine"/>.</summary>
    public class Form_MarkedLineParams : Form
    {
        /// <summary>Version of saved data.</summary>
        private int m_version = 701;
        /// <summary>Constant of registry key.</summary>
        private const string strAddRegKey = "Form_MarkedLineParameters";
        /// <summary>Constant of registry value name.</summary>
        private const string nameMain = "Main";

        /// <summary>Initial location of mouse and top left corner of the Form.</summary>
        private Point ptMouseInit;
        /// <summary>Color of back Area of owner.</summary>
        private Color clrBack;
        /// <summary>Object. Is not accessible for user, but shapes all appearance.</summary>
        private Mover mover;
        /// <summary>
        /// Set in OnMouseDown and OnMouseUp. Their distance decides whether a release counts as a
        /// click (3 pixels or less), and ptMouse_Up is also where the context menu appears.
        /// </summary>
        private Point ptMouse_Down, ptMouse_Up;
        /// <summary>Line which is tuned by the Form.</summary>
        private MarkedLine line;  public MarkedLine Line { get { return line; } }
        /// <summary>Inner line of Marker sample.</summary>
        private Pen penInner = new Pen(Color.DarkGray);


        #region ■■■  Initial POSITION of mouse. ClickUp; ClickDown

        /// <summary>Place the Form, restore or build the view and set the controls from the line.</summary>
        private void OnLoad(object sender, EventArgs e)//===============
        {
            // Starts as the form's font. RestoreFromRegistry may replace it with a saved font.
            fntSelected = Font;

            // Places the form near the mouse point given to the constructor, passing three
            // quarters of the primary monitor's width and height to the helper.
            Location = Auxi_Common.FormPosition(this,
                                                ptMouseInit, SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
                                                             SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 10);

            // bRestored becomes true only when every object was read back. After any partial
            // failure DefaultView rebuilds all objects and replaces the ones already read.
            RestoreFromRegistry();
            if (!bRestored) DefaultView();


            // When the owner's back color has transparency below 1, the style and marker areas are
            // first filled with that color.
            bDrawUnderlayer = Auxi_Colours.Transparency(clrBack) < 1;
            if (bDrawUnderlayer) brushUnderlayer = new SolidBrush(clrBack);

            // Setting SelectedIndex raises SelectedIndexChanged_comboView, which writes the type
            // back to line and enables or disables the two control sets. bAfterInit is still false
            // here, so no repaint is requested.
            comboView.SelectedIndex = (int)line.Type;
            // NumericUpDown.Value throws if the value lies outside Minimum..Maximum. The pen width
            // must therefore be within 1..9 and twice the marker half size within 6..24. The
            // ValueChanged handlers ignore these assignments because bAfterInit is false.
            numericLineWidth.Value  = Convert.ToDecimal(line.Pen.Width);
            // The control shows the full marker size. For example, HalfSize 4 is shown as 8.
            numericMarkerSize.Value = Convert.ToDecimal(line.Marker.HalfSize * 2);

            toolTip1.SetToolTip(btnClr_Line, Auxi_Convert.ClrToStr(line.Pen.Color, ColorStr.IN_ROWS));
            toolTip1.SetToolTip(btnClr_Marker, Auxi_Convert.ClrToStr(line.MarkerColor, ColorStr.IN_ROWS));

            // The help button stays disabled while the information is visible, because clicking it
            // only shows the information.
            btnHelp.Enabled = !info.Visible;
            RenewMover();
            // Set last, so that handlers fired during loading do not change line or repaint, and
            // so that Draw_Styles starts drawing only from here on.
            bAfterInit = true;
        }
        /// <summary>
        /// Saves the layout on every close, whatever the dialog result.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e) { SaveInfoToRegistry(); }

        /// <summary>
        /// The four vertices of the sample zigzag, built in the constructor. DefaultView places the
        /// view combo below the lower of the first two.
        /// </summary>
        private Point[] ptsSample;
        /// <summary>Default positions of all elements.</summary>
        private void DefaultView()//------------------
        {
            // Keeps a font that was restored or chosen earlier. It falls back to the form font
            // only when none is set.
            if (fntSelected == null) fntSelected = Font;

            // Supplies the standard margins and gaps used in the whole layout.
            Spaces sp = new Spaces(this);


            btnHelp.Location = new Point(sp.FormSideSpace, sp.FormTopSpace);
            scHelp = new SolitaryControl(btnHelp);


            // With sample Y values of 20 and 40, the combo's top is 40 + 2 * Ver_betweenFrames,
            // and it sits to the right of the help button.
            ccView = new CommentedControlLTP(this, comboView, Side.W, "View");
            ccView.Font = fntSelected;
            ccView.Location = new PointF(scHelp.RectAround.Right + 3 * sp.Hor_betweenFrames,
                                         Math.Max(ptsSample[0].Y, ptsSample[1].Y) + sp.Ver_betweenFrames * 2);


            //////////////////////////////////////////////////////////////////////////////////////////////////////
            /// Line
            //////////////////////////////////////////////////////////////////////////////////////////////////////
            int hLineParameters = 62;//Height of verRectangle, which shows dash style of line sample

            // Centers the numeric control vertically on the color button. For example, a button
            // height of 30 and a control height of 22 give a top offset of 4.
            numericLineWidth.Location = new Point(btnClr_Line.Right + sp.Hor_betweenFrames,
                                                  btnClr_Line.Top + (btnClr_Line.Height - numericLineWidth.Height) / 2);

            // The wrappers take the controls' current bounds, so the controls must be positioned
            // before they are wrapped.
            scLineClr     = new SolitaryControl(btnClr_Line);
            scLineWidth   = new SolitaryControl(numericLineWidth);

            // The dash-style area starts below the lower of the color button and the width
            // control, and is 80 wide and hLineParameters tall.
            Rectangle rectStyle = new Rectangle(btnClr_Line.Left,
                                                Math.Max(btnClr_Line.Bottom, numericLineWidth.Bottom) + sp.VerMin,
                                                80, hLineParameters);

            // Draw_Styles paints this area. The hand cursor shows that it is clickable.
            rrStyles = new ResizableRectangle(rectStyle, new SizeF(54, 54), new SizeF(200, 200), new Delegate_Draw(Draw_Styles));
            rrStyles.AreaCursor = Cursors.Hand;

            GroupVisibleParameters gvp = new GroupVisibleParameters(this, true);
            gvp.FrameSpaces = new int[] { 16, 12, 16, 16 };    gvp.TitleFont = fntSelected;

            // The group's frame is derived from ElemsArea_groupLine. The other delegates draw,
            // move and register the elements, so the frame follows its three elements.
            groupLine = new ArbitraryGroup(this, gvp, "Line",
                                           new Delegate_Bounds(ElemsArea_groupLine), new Delegate_Draw(DrawElems_groupLine),
                                           new Delegate_Move (SynchroMove_groupLine), new Delegate_IntoMover(IntoMover_groupLine));

            // Placed below whichever is lower, the view combo or the help button.
            groupLine.Location = new PointF(sp.FormSideSpace, Math.Max(ccView.RectAround.Bottom, sp.FormTopSpace + btnHelp.Height) + sp.Ver_betweenFrames);


            //////////////////////////////////////////////////////////////////////////////////////////////////////
            /// Markers
            //////////////////////////////////////////////////////////////////////////////////////////////////////

            numericMarkerSize.Location = new Point(btnClr_Marker.Right + sp.Hor_betweenFrames,
                                                   btnClr_Marker.Top + (btnClr_Marker.Height - numericMarkerSize.Height) / 2);

            // Same pattern as the line group: place the numeric control next to its button first,
            // then wrap both.
            scMarkerClr   = new SolitaryControl(btnClr_Marker);
            scMarkerSize  = new SolitaryControl(numericMarkerSize);

            RectangleF rectMarkers = new RectangleF(btnClr_Marker.Left,
                                                    Math.Max(btnClr_Marker.Bottom, numericMarkerSize.Bottom) + sp.VerMin,
                                                    254, hLineParameters);

            // One cell per MarkerType name. Draw_Markers and OnMouseUp treat a cell's index as the
            // MarkerType value.
            rcivMarkers = new Rectangle_CellsInView(this, mover, rectMarkers, Enum.GetNames(typeof(MarkerType)).Length, 28, 28, new Delegate_Draw(Draw_Markers));
            rcivMarkers.AreaCursor = Cursors.Hand;

            gvp = new GroupVisibleParameters(this, true);
            gvp.FrameSpaces = new int[] { 16, 12, 16, 16 };    gvp.TitleFont = fntSelected;

            groupMarkers = new ArbitraryGroup(this, gvp, "Markers",
                                              new Delegate_Bounds(ElemsArea_groupMarkers), new Delegate_Draw(DrawElems_groupMarkers),
                                              new Delegate_Move (SynchroMove_groupMarkers), new Delegate_IntoMover(IntoMover_groupMarkers));

            // The markers group sits to the right of the line group, with their tops aligned.
            groupMarkers.Location = new PointF(groupLine.FrameArea.Right + sp.Hor_betweenFrames, groupLine.FrameArea.Top);

            // The OK button's right edge lines up with the markers frame.
            btnOK.Location = new Point( Convert.ToInt32(groupMarkers.FrameArea.Right - btnOK.Width), sp.FormTopSpace);
            scOK = new SolitaryControl(btnOK);

            // The information panel goes below the line group. It receives RenewMover so it can
            // refill the mover when it is shown or hidden.
            info = new InfoOnRequest(this, btnHelp, new Delegate_NoParams(RenewMover), new PointF(3 * sp.FormSideSpace, groupLine.FrameArea.Bottom + sp.Ver_betweenFrames),
                                     txtInfo, fntSelected, ForeColor, Color.Yellow);


            // The client size reaches the rightmost frame and the bottom of the information, plus
            // the side and bottom margins.
            ClientSize = Size.Round(new SizeF(groupMarkers.FrameArea.Right  + sp.FormSideSpace,
                                              info.RectAround  .Bottom + sp.FormBtmSpace));
        }
        #endregion



        #region ■■■  Group of line PARAMS

        /// <summary>Refill the <see cref="Mover"/> with all movable objects.</summary>
        public void RenewMover()//..............................................................
        {
            // Rebuilds the mover from scratch. Each Insert at position 0 puts an object ahead of
            // the ones inserted before it, so the final order starts with scHelp and scOK and ends
            // with info.
            mover.Clear();
            info.IntoMover(mover, 0);
            mover.Insert(0, ccView);

            // Each group registers itself through its IntoMover delegate, which places the group's
            // elements ahead of its frame.
            groupLine.IntoMover(mover, 0);
            groupMarkers.IntoMover(mover, 0);
            mover.Insert(0, scOK);
            mover.Insert(0, scHelp);

            // No repaint is requested while the form is still loading.
            if (bAfterInit)  this.Invalidate();
        }

        /// <summary>Help drawing of <see cref="rrStyles"/>.</summary>
        private void Draw_Styles(Graphics grfx)//.............................................
        {
            // Nothing is drawn until OnLoad has finished, because rrStyles may not exist yet.
            if (bAfterInit)
            {
                Rectangle rect = Rectangle.Round(rrStyles.Rectangle);

                if (bDrawUnderlayer)  grfx.FillRectangle(brushUnderlayer, rect);

                // Highlights the current dash style. The flag is false when the type is Markers,
                // which marks the style choice as not in use.
                Auxi_Drawing.LineStyles(grfx, rect, (int)line.DashStyle, !(line.Type == MarkedLineType.Markers), LineDir.Ver);

                ControlPaint.DrawBorder3D(grfx, rect, Border3DStyle.Sunken);
            }
        }
        #endregion



        #region ■■■  Group of marker PARAMS

        /// <summary>Help drawing of <see cref="rcivMarkers"/>.</summary>
        public void Draw_Markers(Graphics grfx)//........................................................
        {
            // Reads the grid geometry once. nCells is the number of cells always visible, and
            // those are the only ones that get a marker drawn.
            PointF pt = rcivMarkers.Location;
            float cw = rcivMarkers.CellWidth;
            float ch = rcivMarkers.CellHeight;
            int nRows = rcivMarkers.Rows;
            int nCols = rcivMarkers.Columns;
            int nCells = rcivMarkers.MinCellsInView;

            if (bDrawUnderlayer)  grfx.FillRectangle(brushUnderlayer, rcivMarkers.Area);


            // When the type value is above zero, the cell of the current marker type is filled
            // white as its highlight.
            if ((int)line.Type > 0) grfx.FillRectangle(Brushes.White, rcivMarkers.CellArea((int)line.MarkerType));


            RectangleF rectGrid = new RectangleF(pt.X, pt.Y, nCols * cw, nRows * ch);

            float x;//////////////////////////////////////////////////////////////////////////////////////////////////////////////
            // Draws each column's right edge, from column 1 to nCols. For example, cw 28 and nCols
            // 3 give x = X+28, X+56 and X+84. The sunken border drawn later covers the left edge.
            for (int col = 1; col <= nCols; col++)
            {
                x = pt.X + col * cw;
                grfx.DrawLine(penInner, x, rectGrid.Top, x, rectGrid.Bottom);
            }

            float y;//////////////////////////////////////////////////////////////////////////////////////////////////////////////
            for (int row = 1; row <= nRows; row++)
            {
                y = pt.Y + row * ch;
                grfx.DrawLine(penInner, rectGrid.Left, y, rectGrid.Right, y);
            }


            // The border is drawn after the grid, so it covers the outer grid lines.
            ControlPaint.DrawBorder3D(grfx, Rectangle.Round(rcivMarkers.Area), Border3DStyle.Sunken);



            // Cell n shows MarkerType n in ForeColor, all at the smallest marker size, whatever
            // size the line currently has.
            for (int cell = 0; cell < nCells; cell++)
                Auxi_Drawing.Marker(grfx, Auxi_Geometry.Middle(rcivMarkers.CellArea(cell)),
                                    (MarkerType)cell, ForeColor, 2 * Marker.MinHalfSize);
        }
        #endregion



        #region ■■■  Methods of GROUPS of line and markers params

        /// <summary>Help definition of bounding area of <see cref="groupLine"/>.</summary>
        private RectangleF ElemsArea_groupLine()
        {
            // The group's bounds are the union of the color button, the width control and the
            // style area.
            return RectangleF.Union(RectangleF.Union(scLineClr.RectAround, scLineWidth.RectAround), rrStyles.Rectangle);
        }
        /// <summary>Help drawing of <see cref="groupLine"/>.</summary>
        private void DrawElems_groupLine(Graphics grfx)
        {
            Draw_Styles(grfx);
        }
        /// <summary>Help moving of <see cref="groupLine"/>.</summary>
        private void SynchroMove_groupLine(int dx, int dy)
        {
            // Moves all three elements by the same offset, so their layout inside the group is
            // kept when the frame is dragged.
            scLineClr   .Move(dx, dy);
            scLineWidth .Move(dx, dy);
            rrStyles    .Move(dx, dy);
        }
        /// <summary>So, insert groups into mover.</summary>
        private void IntoMover_groupLine(Mover mv, int iPos)
        {
            // The frame is inserted first, so the elements inserted after it at the same position
            // end up ahead of it.
            mv.Insert(iPos, groupLine);

            mv.Insert(iPos, rrStyles);

            mv.Insert(iPos, scLineClr);
            mv.Insert(iPos, scLineWidth);
        }

        /// <summary>Help definition of bounding area of <see cref="groupMarkers"/>.</summary>
        private RectangleF ElemsArea_groupMarkers()
        {
            // The bounds are the union of the color button, the size control and the marker grid.
            return RectangleF.Union(RectangleF.Union(scMarkerClr.RectAround, scMarkerSize.RectAround), rcivMarkers.Area);
        }
        /// <summary>Help drawing of <see cref="groupMarkers"/>.</summary>
        private void DrawElems_groupMarkers(Graphics grfx)
        {
            Draw_Markers(grfx);
        }
        /// <summary>Help moving of <see cref="groupMarkers"/>.</summary>
        private void SynchroMove_groupMarkers(int dx, int dy)
        {
            // All elements move together with the markers frame.
            scMarkerClr.Move(dx, dy);
            scMarkerSize.Move(dx, dy);
            rcivMarkers.Move(dx, dy);
        }
        /// <summary>So, insert groups into mover.</summary>
        private void IntoMover_groupMarkers(Mover mv, int iPos)
        {
            // Same order as the line group: elements ahead of the frame.
            mv.Insert(iPos, groupMarkers);

            mv.Insert(iPos, rcivMarkers);

            mv.Insert(iPos, scMarkerClr);
            mv.Insert(iPos, scMarkerSize);
        }
        #endregion



        #region ■■■  Mouse, DoubleClick

        /// <summary>Draw the line sample, information and groups.</summary>
        private void OnPaint(object sender, PaintEventArgs e)//....................
        {
            // The sample polyline is drawn unless the type is Markers. Markers are then drawn on
            // top of it at all four vertices when the type value is above zero.
            Graphics grfx = e.Graphics;

            //////////////////////////////////////////////////////////////////////////////////////////////////////////////
            if (line.Type != MarkedLineType.Markers)
                for (int i = 0; i < ptsSample.Length - 1; i++)  grfx.DrawLine(line.Pen, ptsSample[i], ptsSample[i + 1]);
            //////////////////////////////////////////////////////////////////////////////////////////////////////////////
            if ((int)line.Type > 0)
                for (int i = 0; i < ptsSample.Length; i++) { line.Marker.Draw(grfx, ptsSample[i]); }

            // Information and the view combo are drawn before the groups.
            info.Draw(grfx);
            ccView      .Draw(grfx);

            groupLine   .Draw(grfx);
            groupMarkers.Draw(grfx);
        }
        /// <summary>Call method <see cref="Mover.Catch(Point, MouseButtons)"/> and remove context menu.</summary>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;
            // Catching an object starts a move or resize that OnMouseMove continues.
            mover.Catch(e.Location, e.Button);

            // Clears any earlier menu, so that assigning it again in OnMouseUp raises
            // ContextMenuStripChanged and shows it.
            ContextMenuStrip = null;
        }
        /// <summary>First time call method <see cref="Mover.Release()"/>.</summary>
        private void OnMouseUp(object sender, MouseEventArgs e)//.......................................
        {
            ptMouse_Up = e.Location;
            // Measures how far the mouse travelled between press and release to tell a click from
            // a drag.
            double distanceMouseMove = Auxi_Geometry.Distance(ptMouse_Down, e.Location);


            int nStrip, nPos;
            // Release reports whether an object was caught, along with the strip and node numbers
            // it was caught by.
            if (mover.Release(out nStrip, out nPos))
            {
                GraphicalObject go = mover.ReleasedSource;
                long tagReleased = go.ID;
                   

                if (e.Button == MouseButtons.Left)
                {
                    if (go is ResizableRectangle)
                    {
                        ResizableRectangle rr = go as ResizableRectangle;

                        // Only a click with almost no movement on the rectangle's last node counts
                        // as a style choice. Any other release is an ordinary resize or move.
                        if (distanceMouseMove <= 3 && nPos == rr.NodesCount - 1)
                        {
                            Rectangle rect = Rectangle.Round(rr.Rectangle);
                            if (tagReleased == rrStyles.ID)
                                line.Pen.DashStyle = (DashStyle)Auxi_Geometry.StripOfPointInRectangle(rect, 5, LineDir.Ver, e.Location);

                            this.Invalidate();
                            // Returning here skips the context-menu branch.
                            return;
                        }
                    }
                    else if (go is Rectangle_CellsInView)
                    {
                        if (distanceMouseMove <= 3)
                        {
                            // A miss or a cell beyond the last MarkerType fails the range check
                            // and leaves the marker unchanged.
                            int nCell = rcivMarkers.OccupiedCell(ptMouse_Up);
                            if (nCell >= 0 && nCell < Enum.GetNames(typeof(MarkerType)).Length)
                            {
                                line.MarkerType = (MarkerType)nCell;
                                this.Invalidate();
                                return;
                            }
                        }
                    }
                }
            }
            else if (e.Button == MouseButtons.Right && distanceMouseMove <= 3)//........................
                ContextMenuStrip = menuOnEmpty;
        }
        /// <summary>Call method <see cref="Mover.Move(Point)"/>.</summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Move returns true while an object is being moved. Both group frames are then
            // recomputed, because their elements may have moved.
            if (mover.Move(e.Location))
            {
                groupLine.Update();
                groupMarkers.Update();

                // When a control or a whole group moves, Control.Update repaints at once, so the
                // controls and the drawing stay in step.
                if (mover.CaughtSource is SolitaryControl ||
                    mover.CaughtSource is ElasticGroup ||
                    mover.CaughtSource is ArbitraryGroup)
                    Update();
                
                Invalidate();
            }
        }

        /// <summary>Open the tuning form of the double clicked object.</summary>
        private void OnMouseDoubleClick(object sender, MouseEventArgs e)//.....................................
        {
            if (e.Button == MouseButtons.Left)
            {
                // Uses the object under the double click that the mover reports as released.
                if (mover.Release())
                {
                    Point point = this.PointToScreen(e.Location);
                    GraphicalObject go = mover.ReleasedSource;

                    if (go is InfoOnRequest)
                    {
                        info.ParametersDialog(this, new Delegate_NoParams(RenewMover), new EventHandler(ParamsChanged), point);
                    }
                    else if (go is ArbitraryGroup)
                    {
                        // Clipping stays Unsafe while the dialog is open and is set back to Safe
                        // afterwards, whatever the dialog result.
                        mover.Clipping = Clipping.Unsafe;//..................
                        ArbitraryGroup group = go as ArbitraryGroup;

                        // The dialog edits a copy. The copy is assigned back only on OK, so Cancel
                        // leaves the group unchanged.
                        GroupVisibleParameters gvp = group.GroupVisibleParameters.Copy();
                        Form_ArbitraryGroupParams fogp = new Form_ArbitraryGroupParams(gvp, group.Title, point);

                        if (fogp.ShowDialog() == DialogResult.OK)
                        {
                            group.GroupVisibleParameters = gvp;
                            group.Update();
                            Invalidate();
                        }
                        mover.Clipping = Clipping.Safe;//.....................
                    }
                }
            }
            else ContextMenuStrip = null;
        }
        /// <summary>Show context menu at the point of the last mouse up.</summary>
        private void OnContextMenuChanged(object sender, EventArgs e) { if (ContextMenuStrip != null) ContextMenuStrip.Show(PointToScreen(ptMouse_Up)); }

        /// <summary>Redraw the Form after parameters were changed.</summary>
        private void ParamsChanged(object sender, EventArgs ea) { Invalidate(); }
        #endregion



        #region ■■■  Events

        /// <summary>Show the information.</summary>
        private void Click_btnHelp(object sender, EventArgs e)//................................................
        {
            // Shows the information, disables the button until it is hidden, and rebuilds the
            // mover so the information can be moved.
            info.Visible = true;
            btnHelp.Enabled = false;
            RenewMover();
        }

        
        private void ValueChanged_numericLineWidth(object sender, EventArgs e)
        {
            // Ignored during loading, when OnLoad sets the value from the line.
            if (bAfterInit)
            {
                line.Pen.Width = Convert.ToSingle(numericLineWidth.Value);
                this.Invalidate();
            }
        }
        private void Click_btnLineClr(object sender, EventArgs ea)
        {
            // The dialog opens on the current pen color. On OK the color and its tooltip text are
            // updated.
            ColorDialog clrDlg = new ColorDialog();
            clrDlg.Color = line.Pen.Color;
            if (clrDlg.ShowDialog() == DialogResult.OK)
            {
                line.Pen.Color = clrDlg.Color;
                toolTip1.SetToolTip(btnClr_Line, Auxi_Convert.ClrToStr(line.Pen.Color, ColorStr.IN_ROWS));
                this.Invalidate();
            }
        }
        private void ValueChanged_numericMarkerHalfSize(object sender, EventArgs e)
        {
            if (bAfterInit)
            {
                // Integer division drops an odd remainder. For example, a typed value of 7 gives a
                // half size of 3.
                line.MarkerHalfSize = Convert.ToInt32(numericMarkerSize.Value) / 2;
                this.Invalidate();
            }
        }
        private void Click_btnMarkerClr(object sender, EventArgs ea)
        {
            ColorDialog clrDlg = new ColorDialog();
            // The dialog opens on the current marker color. On OK the color and the tooltip are
            // updated.
            clrDlg.Color = line.MarkerColor;
            if (clrDlg.ShowDialog() == DialogResult.OK)
            {
                line.MarkerColor = clrDlg.Color;
                toolTip1.SetToolTip(btnClr_Marker, Auxi_Convert.ClrToStr(line.MarkerColor, ColorStr.IN_ROWS));
                this.Invalidate();
            }
        }

        /// <summary>Enable/disable groups depended on <see cref="comboView"/>.</summary>
        private void SelectedIndexChanged_comboView(object sender, EventArgs e)
        {
            // Combo indexes 0, 1 and 2 are cast straight to MarkedLineType. Only the controls are
            // enabled or disabled; the groups and their drawn areas stay in place.
            line.Type = (MarkedLineType)comboView.SelectedIndex;
            switch (line.Type)
            {
                case MarkedLineType.PureLine:
                    LineGroup_Enable(true);
                    MarkersGroup_Enable(false);
                    break;
                case MarkedLineType.LinePlusMarkers:
                    LineGroup_Enable(true);
                    MarkersGroup_Enable(true);
                    break;
                case MarkedLineType.Markers:
                    LineGroup_Enable(false);
                    MarkersGroup_Enable(true);
                    break;
            }
            if (bAfterInit) this.Invalidate();
        }
        private void LineGroup_Enable(bool flag)//...................................
        {
            // ctrlsLine and ctrlsMarkers are filled in the constructor.
            foreach (Control ctrl in ctrlsLine)  ctrl.Enabled = flag;
        }
        private void MarkersGroup_Enable(bool flag)//................................
        {
            foreach (Control ctrl in ctrlsMarkers)  ctrl.Enabled = flag;
        }

        /// <summary>Read info about the Library.</summary>
        private void Click_logo(object sender, EventArgs e)
        {
            // The about form opens at the logo button's center, converted to screen coordinates.
            Form_AboutLibrary fa = new Form_AboutLibrary(this.PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
            fa.ShowDialog();
        }
        #endregion


        #region ■■■  Context menu on empty

        /// <summary>Test default appearance.</summary>
        private void Click_miDefaultView(object sender, EventArgs e) { DefaultView();  RenewMover(); }

        private void Click_miFont(object sender, EventArgs e)
        {
            FontDialog fd = new FontDialog();
            fd.Font = fntSelected;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // The new font is applied to the combo, the numeric controls, the OK button and
                // both group titles.
                fntSelected = fd.Font;

                ccView.Font = fntSelected;

                GroupVisibleParameters gvp;

                numericLineWidth.Font = fntSelected;
                // The parameters are read, their TitleFont changed, and then written back, so the
                // group's setter runs before Update resizes the frame.
                gvp = groupLine.GroupVisibleParameters; gvp.TitleFont = fntSelected; groupLine.GroupVisibleParameters = gvp;
                groupLine.Update();

                numericMarkerSize.Font = fntSelected;
                gvp = groupMarkers.GroupVisibleParameters; gvp.TitleFont = fntSelected; groupMarkers.GroupVisibleParameters = gvp;
                groupMarkers.Update();

                scOK.Font = fntSelected;
                RenewMover();
            }
        }
        #endregion



        #region ■■■  Registry

        private void SaveInfoToRegistry()//..............................................
        {
            // The key is a path derived from the executable plus this form's own key name.
            string pth = Auxi_DLL_Internal.PathDefinedByExecutable();
            pth += strAddRegKey;

            RegistryKey keyMain = null;
            try
            {
                keyMain = Registry.CurrentUser.CreateSubKey(pth);
                if (keyMain != null)
                {
                    // Seven strings: version, client width, client height, information visibility,
                    // font name, font size in points and font style as an int. RestoreFromRegistry
                    // accepts exactly this count and the version 701.
                    keyMain.SetValue(nameMain, new string[] { m_version.ToString(),
                                                              ClientSize.Width.ToString(), ClientSize.Height.ToString(), info.Visible.ToString(),
                                                              fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString() },
                                     RegistryValueKind.MultiString);

                    // Each object writes its own values under its own name, and these names must
                    // match the ones RestoreFromRegistry reads.
                    scHelp       .IntoRegistry(keyMain, "scHelp");
                    info         .IntoRegistry(keyMain, "Info");

                    ccView       .IntoRegistry(keyMain, "ccView");

                    scLineClr    .IntoRegistry(keyMain, "scLineClr");
                    scLineWidth  .IntoRegistry(keyMain, "scLineWidth");
                    rrStyles     .IntoRegistry(keyMain, "rrStyles");
                    groupLine    .IntoRegistry(keyMain, "groupLine");

                    scMarkerClr  .IntoRegistry(keyMain, "scMarkerClr");
                    scMarkerSize .IntoRegistry(keyMain, "scMarkerSize");
                    rcivMarkers  .IntoRegistry(keyMain, "rcivMarkers");
                    groupMarkers .IntoRegistry(keyMain, "groupMarkers");

                    scOK         .IntoRegistry(keyMain, "scOK");
                }
            }
            catch { }
            finally { if (keyMain != null) keyMain.Close(); }
        }

        /// <summary>
        /// Created by DefaultView or RestoreFromRegistry. All of them must exist before RenewMover
        /// or OnPaint runs.
        /// </summary>
        private SolitaryControl scHelp;
        private CommentedControlLTP ccView;
        private SolitaryControl scLineClr, scLineWidth, scMarkerClr, scMarkerSize;
        private ResizableRectangle rrStyles;
        private Rectangle_CellsInView rcivMarkers;
        private ArbitraryGroup groupLine, groupMarkers;
        private SolitaryControl scOK;

        
        /// <summary>Load main info from registry.</summary>
        private void RestoreFromRegistry()//.............................................
        {
            string pth = Auxi_DLL_Internal.PathDefinedByExecutable();
            pth += strAddRegKey;

            RegistryKey keyMain = null;
            try
            {
                // Opened read-only. A missing key leaves bRestored false, and the default view is
                // built instead.
                keyMain = Registry.CurrentUser.OpenSubKey(pth);
                if (keyMain != null)
                {
                    string[] strsVersion_Size_Info = (string[])keyMain.GetValue(nameMain);

                    // Wrong count or version: nothing is restored.
                    if (strsVersion_Size_Info != null && 
                        strsVersion_Size_Info.Length == 7 &&
                        Convert.ToInt32(strsVersion_Size_Info[0]) == 701)
                    {
                        // Client width and height come from entries 1 and 2.
                        ClientSize = Auxi_Convert.ToSize(strsVersion_Size_Info, 1);
                        scHelp = SolitaryControl.      FromRegistry(keyMain, "scHelp", btnHelp);
                        // Entry 3 decides whether the information starts visible.
                        info = InfoOnRequest.FromRegistry(this, keyMain, "Info", Convert.ToBoolean(strsVersion_Size_Info[3]),
                                                              btnHelp, new Delegate_NoParams(RenewMover));

                        // Each early return leaves bRestored false, so DefaultView replaces
                        // whatever was already assigned.
                        if (scHelp == null || info == null) return;


                        // The font is rebuilt from entries 4 to 6.
                        fntSelected = Auxi_Convert.ToFont(strsVersion_Size_Info, 4);
                        ccView      = CommentedControlLTP.FromRegistry(this, keyMain, "ccView", comboView);


                        scLineClr     = SolitaryControl.           FromRegistry(keyMain, "scLineClr",     btnClr_Line);
                        scLineWidth   = SolitaryControl.         FromRegistry(keyMain, "scLineWidth",   numericLineWidth);

                        scMarkerClr   = SolitaryControl.           FromRegistry(keyMain, "scMarkerClr",   btnClr_Marker);
                        scMarkerSize  = SolitaryControl.         FromRegistry(keyMain, "scMarkerSize",  numericMarkerSize);

                        if (fntSelected == null || ccView == null ||
                            scLineClr == null || scLineWidth == null || scMarkerClr == null || scMarkerSize == null) return;


                        rrStyles       = ResizableRectangle.    FromRegistry(keyMain, "rrStyles",      new Delegate_Draw(Draw_Styles), null);
                        // Needs the mover created in the constructor.
                        rcivMarkers    = Rectangle_CellsInView. FromRegistry(this, mover, keyMain, "rcivMarkers", new Delegate_Draw(Draw_Markers));

                        if (rrStyles == null || rcivMarkers == null) return;

                        groupLine      = ArbitraryGroup.        FromRegistry(this, keyMain, "groupLine",  new Delegate_Bounds(ElemsArea_groupLine),
                                                                                                              new Delegate_Draw(DrawElems_groupLine), 
                                                                                                              new Delegate_Move(SynchroMove_groupLine),
                                                                                                              new Delegate_IntoMover(IntoMover_groupLine));
                        groupMarkers   = ArbitraryGroup.        FromRegistry(this, keyMain, "groupMarkers", new Delegate_Bounds(ElemsArea_groupMarkers),
                                                                                                              new Delegate_Draw(DrawElems_groupMarkers), 
                                                                                                              new Delegate_Move(SynchroMove_groupMarkers),
                                                                                                              new Delegate_IntoMover(IntoMover_groupMarkers));

                        scOK = SolitaryControl.               FromRegistry(keyMain, "scOK",          btnOK);


                        // The last three objects are checked only here. Success requires all of
                        // them.
                        if (groupLine != null && groupMarkers != null && scOK != null)  bRestored = true;
                    }
                    keyMain.Close();
                }
            } 
            catch { }
            finally { if (keyMain != null) keyMain.Close(); }
        }
        #endregion


        #region ■■■  Main fields

        /// <summary>
        /// The text shown by the information panel.
        /// </summary>
        private string txtInfo = "Line sample is unmovable.\n" +
                                 "Small buttons are non-resizable.\n" +
                                 "Menu can be called at any empty place.\n" +
                                 "Left double click on any group\n" +
                                 "or this information opens a tuning form.";

        /// <summary>Font of title of information and hard tuning of group. Also used to define size. Default: font of the Form.</summary>
        private Font fntSelected;

        /// <summary>
        /// The controls that are enabled or disabled together when the view type changes.
        /// </summary>
        private Control[] ctrlsLine, ctrlsMarkers;

        private bool bDrawUnderlayer;
        private SolidBrush brushUnderlayer;

        /// <summary>
        /// bAfterInit stays false until the end of OnLoad and gates handlers and drawing. bRestored
        /// records a full registry restore.
        /// </summary>
        private InfoOnRequest info;  private bool bAfterInit, bRestored;
        #endregion


        /// <summary>
        /// Stores the line to edit, the owner's back color and the screen point used to place the
        /// form. The form edits line in place and exposes it through Line.
        /// </summary>
        public Form_MarkedLineParams(MarkedLine mlSrc, Color back, Point ptMouseScreen)
        {
            // Must run first, because the control arrays below refer to the designer's controls.
            InitializeComponent();

            line = mlSrc;
            clrBack = back;
            ptMouseInit = ptMouseScreen;

            // Created here because the layout code passes it to Rectangle_CellsInView.
            mover = new Mover(this);

            
            ctrlsLine    = new Control[] { numericLineWidth,   btnClr_Line };
            ctrlsMarkers = new Control[] { numericMarkerSize,  btnClr_Marker };


            // The resulting vertices are (80,20), (160,40), (240,20) and (320,40), a zigzag that
            // alternates between two heights.
            ptsSample = new Point[4];
            for (int i = 0; i < ptsSample.Length; i++)
                ptsSample[i] = new Point(80 + i * 80, 20 + (i % 2) * 20);
        }

        #region ■■■  Windows Form Designer generated code

        /// <summary>Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container (the tooltip and the menu) when
            // disposing explicitly.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOK = new System.Windows.Forms.Button();
            this.numericMarkerSize = new System.Windows.Forms.NumericUpDown();
            this.btnClr_Marker = new System.Windows.Forms.Button();
            this.numericLineWidth = new System.Windows.Forms.NumericUpDown();
            this.btnClr_Line = new System.Windows.Forms.Button();
            this.comboView = new System.Windows.Forms.ComboBox();
            this.buttonLogo = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.miDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.numericMarkerSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).BeginInit();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(237, 216);
            this.btnOK.MaximumSize = new System.Drawing.Size(400, 400);
            this.btnOK.MinimumSize = new System.Drawing.Size(20, 20);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 28);
            this.btnOK.TabIndex = 30;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // numericMarkerSize
            // 
            this.numericMarkerSize.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericMarkerSize.Location = new System.Drawing.Point(204, 71);
            this.numericMarkerSize.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numericMarkerSize.MaximumSize = new System.Drawing.Size(80, 0);
            this.numericMarkerSize.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericMarkerSize.MinimumSize = new System.Drawing.Size(34, 0);
            this.numericMarkerSize.Name = "numericMarkerSize";
            this.numericMarkerSize.Size = new System.Drawing.Size(42, 22);
            this.numericMarkerSize.TabIndex = 29;
            this.numericMarkerSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.numericMarkerSize, "Marker size");
            this.numericMarkerSize.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericMarkerSize.ValueChanged += new System.EventHandler(this.ValueChanged_numericMarkerHalfSize);
            // 
            // btnClr_Marker
            // 
            this.btnClr_Marker.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnClr_Marker.Location = new System.Drawing.Point(158, 66);
            this.btnClr_Marker.Name = "btnClr_Marker";
            this.btnClr_Marker.Size = new System.Drawing.Size(30, 30);
            this.btnClr_Marker.TabIndex = 27;
            this.btnClr_Marker.UseVisualStyleBackColor = true;
            this.btnClr_Marker.Click += new System.EventHandler(this.Click_btnMarkerClr);
            // 
            // numericLineWidth
            // 
            this.numericLineWidth.Location = new System.Drawing.Point(74, 54);
            this.numericLineWidth.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericLineWidth.MaximumSize = new System.Drawing.Size(80, 0);
            this.numericLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLineWidth.MinimumSize = new System.Drawing.Size(34, 0);
            this.numericLineWidth.Name = "numericLineWidth";
            this.numericLineWidth.Size = new System.Drawing.Size(42, 22);
            this.numericLineWidth.TabIndex = 26;
            this.numericLineWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericLineWidth.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericLineWidth.ValueChanged += new System.EventHandler(this.ValueChanged_numericLineWidth);
            // 
            // btnClr_Line
            // 
            this.btnClr_Line.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnClr_Line.Location = new System.Drawing.Point(26, 49);
            this.btnClr_Line.Name = "btnClr_Line";
            this.btnClr_Line.Size = new System.Drawing.Size(30, 30);
            this.btnClr_Line.TabIndex = 24;
            this.btnClr_Line.UseVisualStyleBackColor = true;
            this.btnClr_Line.Click += new System.EventHandler(this.Click_btnLineClr);
            // 
            // comboView
            // 
            this.comboView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboView.FormattingEnabled = true;
            this.comboView.Items.AddRange(new object[] {
            "Line only",
            "Line + markers",
            "Markers only"});
            this.comboView.Location = new System.Drawing.Point(142, 12);
            this.comboView.MaximumSize = new System.Drawing.Size(250, 0);
            this.comboView.MinimumSize = new System.Drawing.Size(60, 0);
            this.comboView.Name = "comboView";
            this.comboView.Size = new System.Drawing.Size(118, 24);
            this.comboView.TabIndex = 23;
            this.comboView.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_comboView);
            // 
            // buttonLogo
            // 
            this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
            this.buttonLogo.Location = new System.Drawing.Point(1, 312);
            this.buttonLogo.Name = "buttonLogo";
            this.buttonLogo.Size = new System.Drawing.Size(22, 22);
            this.buttonLogo.TabIndex = 75;
            this.buttonLogo.UseVisualStyleBackColor = true;
            this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFont,
            this.toolStripSeparator1,
            this.miDefaultView});
            this.menuOnEmpty.Name = "menuOnEmpty";
            this.menuOnEmpty.ShowImageMargin = false;
            this.menuOnEmpty.Size = new System.Drawing.Size(146, 76);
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
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.Location = new System.Drawing.Point(12, 12);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(30, 30);
            this.btnHelp.TabIndex = 152;
            this.btnHelp.Text = "?";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.Click_btnHelp);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(142, 6);
            // 
            // Form_MarkedLineParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 334);
            this.Controls.Add(this.buttonLogo);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.comboView);
            this.Controls.Add(this.numericMarkerSize);
            this.Controls.Add(this.btnClr_Marker);
            this.Controls.Add(this.numericLineWidth);
            this.Controls.Add(this.btnClr_Line);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_MarkedLineParams";
            this.ShowIcon = false;
            this.Text = "Line with markers";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.numericMarkerSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).EndInit();
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private Button btnOK;  private NumericUpDown numericMarkerSize;  private Button btnClr_Marker;
        private NumericUpDown numericLineWidth;  private Button btnClr_Line;
        private ComboBox comboView; private Button buttonLogo;
        private ToolTip toolTip1;
        private ContextMenuStrip menuOnEmpty;  private ToolStripMenuItem miFont;  
        private ToolStripMenuItem miDefaultView;
        private Button btnHelp;
        private ToolStripSeparator toolStripSeparator1;
        #endregion


    }
}

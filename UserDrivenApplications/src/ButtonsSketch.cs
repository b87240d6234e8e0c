// user-drive applications -- sketch of buttons.

using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;


namespace UserDrivenApplications
{
    /// <summary>
    /// Models a movable sketch of a set of small buttons, each placed in a cell of an
    /// nBtns-by-nBtns grid, with a check square on the right of its frame. The constructor clamps
    /// each place into the grid, derives each button's top-left point and grows the frame to
    /// enclose them, then widens it for the square. DefineCover gives the square and the body
    /// separate nodes, and MoveNode shifts the whole sketch only when the left button drags the
    /// body. The state is written to a registry key or a binary stream, and both readers rebuild
    /// the sketch through the constructor, so the geometry is recomputed from the stored top-left
    /// point and places.
    /// </summary>
    public class ButtonsSketch : GraphicalObject
    {
        /// <summary>
        /// Written first by both writers; both readers return null when the stored number is below
        /// 606.
        /// </summary>
        private int m_version = 706;
        /// <summary>
        /// The strA suffix given to the registry methods is appended to both names, so each stored
        /// sketch gets its own pair of values.
        /// </summary>
        private const string nameMain = "BtnsSketch_";          // MUST BE distinct from otherss.
        private const string namePlaces = "BtnsSketchPlaces_";          // MUST BE distinct from otherss.

        // State variables (they are a part of the model).
        private int idCode;                                     // says which model (what buttons) this sketch refers to.
        private bool bSelected;                                 // says whether the square is checked or not.

        // Dependent environment variables (auxiliary to the graphical actions).
        int w = 16, h = 8, spaceInside = 4, spaceOnBorders = 6, sideSelectSquare = 14;                  // sizes.
        /// <summary>
        /// Used only for the curved outer frame; the buttons use brushBtns and a dark gray outline.
        /// </summary>
        private Pen penFrame = new Pen(SystemColors.Highlight);
        private Rectangle m_rc;                                 // sketch area.
        private Rectangle rcSelect;                             // `selection square'.
        int nBtns;                                // number of buttons.
        int[] places;                             // places of buttons (from top left to bottom right, numbered by the row and then the columns in the row).
        Point[] ptBtn;                            // top left coordinate of each button; DOES NOT include the space inside.
        private SolidBrush brushBtns;           // the brush that fills the buttons.


        /// <summary>
        /// pt is the top-left of the frame. For example, with three buttons the place 5 falls in
        /// row 5/3 = 1 and column 5%3 = 2, giving a button at (x0+6+2*20, y0+6+1*12) = (x0+46,
        /// y0+18).
        /// </summary>
        public ButtonsSketch(int nView, bool bSelect, Point pt, int[] placement, SolidBrush brushButtons)
        {
            idCode = nView;
            bSelected = bSelect;
            int x0 = pt.X, y0 = pt.Y;
            int x1 = x0, y1 = y0;
            nBtns = placement.Length;
            // The array is kept by reference, so the clamping below also changes the caller's
            // array and the array that Places returns.
            places = placement;
            ptBtn = new Point[nBtns];
            int ibtn, jbtn;
            // This is the last cell index of the grid (8 for three buttons). A place below 0
            // becomes cell 0 and a place above this becomes the last cell.
            int maxpoint = nBtns * nBtns - 1;
            for (int k = 0; k < nBtns; k++)
            {
                places[k] = Math.Min( Math.Max(0, places[k]), maxpoint );
                ibtn = places[k] / nBtns;
                jbtn = places[k] % nBtns;
                ptBtn[k] = new Point(x0 + spaceOnBorders + jbtn * (w + spaceInside), y0 + spaceOnBorders + ibtn * (h + spaceInside));
                // The frame's right and bottom follow the furthest button plus the border margin.
                // With no buttons the loop is skipped and the frame starts as an empty rectangle
                // at pt.
                x1 = Math.Max(x1, ptBtn[k].X + w + spaceOnBorders);
                y1 = Math.Max(y1, ptBtn[k].Y + h + spaceOnBorders);
            }
            m_rc = Rectangle.FromLTRB(x0, y0, x1, y1);
            // Widening by the square's side plus 4 puts the square right after the button area. It
            // sits 4 px below the top and ends 4 px short of the right edge.
            m_rc.Width += sideSelectSquare + 4;
            rcSelect = new Rectangle(m_rc.Right - (sideSelectSquare + 4), m_rc.Top + 4, sideSelectSquare, sideSelectSquare);
            brushBtns = brushButtons;
        }


        // properties.
        public int Code
        {
            get { return idCode; }
        }

        public bool Selected
        {
            get { return bSelected; }
            set { bSelected = value; }
        }

        public Rectangle RectAround
        {
            get { return m_rc; }
        }

        public int Left 
        {
            get { return RectAround.Left; }
        }

        public int Right
        {
            get { return RectAround.Right; }
        }

        public int Top
        {
            get { return RectAround.Top; }
        }

        public int Bottom
        {
            get { return RectAround.Bottom; }
        }

        public int Height
        {
            get { return RectAround.Height; }
        }

        public int Width
        {
            get { return RectAround.Width; }
        }

        public int[] Places
        {
            get { return places; }
        }


        // methods.
        // draw.
        public void Draw(Graphics grfx)
        {
            // buttons.

            Pen penConnect = new Pen(brushBtns.Color, 2.0f);
            // The frame is drawn first, so the buttons and the check box are painted over it.
            Auxi_Drawing.CurvedFrame(grfx, m_rc, penFrame);
            for (int k = 0; k < ptBtn.Length; k++)
            {
                grfx.FillRectangle(brushBtns, ptBtn[k].X, ptBtn[k].Y, w, h);
                grfx.DrawRectangle(Pens.DarkGray, ptBtn[k].X, ptBtn[k].Y, w, h);
                if (k > 0)
                {
                    // Lines join only buttons that are next to each other in the array and share a
                    // column (same X) or a row (same Y). Diagonal pairs get no line.
                    if (ptBtn[k].X == ptBtn[k - 1].X || ptBtn[k].Y == ptBtn[k - 1].Y)
                    {
                        grfx.DrawLine(penConnect, ptBtn[k].X + w / 2, ptBtn[k].Y + h / 2, ptBtn[k - 1].X + w / 2, ptBtn[k - 1].Y + h / 2);
                    }
                }
            }

            // selection.
            ControlPaint.DrawCheckBox(grfx, rcSelect, bSelected ? ButtonState.Checked : ButtonState.Normal);
        }


        // `updatecover' override.     // Cover.
        public static int Node_Square = 0, Node_Body = 1;
        /// <summary>
        /// The square lies inside the body rectangle. The node numbers match the Node_Square and
        /// Node_Body values that MoveNode tests.
        /// </summary>
        public override void DefineCover()
        {
            CoverNode[] cn = new CoverNode[2];
            cn[0] = new CoverNode(Node_Square, rcSelect, Cursors.Hand);
            cn[1] = new CoverNode(Node_Body, m_rc, Cursors.SizeAll);
            cover = new Cover(cn);
        }


        // move.
        public override void Move(int dx, int dy)
        {
            // Every stored rectangle and point is shifted by the same offset, so the geometry
            // stays consistent without rerunning the constructor's layout.
            m_rc.X += dx;
            m_rc.Y += dy;
            for (int k = 0; k < ptBtn.Length; k++)
            {
                ptBtn[k].X += dx;
                ptBtn[k].Y += dy;
            }
            rcSelect.X += dx;
            rcSelect.Y += dy;
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)      // `Object' override.
        {
            bool b = false;
            // A drag on the square node, or with any other mouse button, leaves the sketch in
            // place and returns false.
            if (catcher == MouseButtons.Left &&  iNode == Node_Body)
            {
                Move(dx, dy);
                b = true;
            }
            return b;
        }


        // registry interface.
        //  { write the data to the registry }
        public void IntoRegistry(RegistryKey regkey, string strA)
        {
            try
            {
                Color buttonsColor = this.brushBtns.Color;
                // These ten strings follow a fixed order: version, code, selected, left, top,
                // count, then A, R, G, B. FromRegistry checks for ten entries and reads the point
                // from index 3 and the color from index 6.
                regkey.SetValue(nameMain + strA, new string[]
                { this.m_version.ToString(), 
                  idCode.ToString (),  bSelected.ToString (),
                  this.m_rc.Left.ToString (),  m_rc.Top.ToString (),  nBtns.ToString ()
                  , buttonsColor.A.ToString (),  buttonsColor.R.ToString (),  buttonsColor.G.ToString (),  buttonsColor.B.ToString ()
                }, RegistryValueKind.MultiString);

                string[] strs = new string[nBtns];
                for (int k = 0; k < nBtns; k++)
                {
                    strs[k] = places[k].ToString();
                }
                // Places go to a second value with one string per button. The reader requires
                // their number to equal the count stored at index 5.
                regkey.SetValue(namePlaces + strA, strs, RegistryValueKind.MultiString);
            }
            catch { }
        }


        //  { read the data from the registry }
        public static ButtonsSketch FromRegistry(RegistryKey regkey, string strA)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(nameMain + strA);
                string[] strs1 = (string[])regkey.GetValue(namePlaces + strA);
                // Any failed check returns null. Non-numeric text, or a value that is not a string
                // array, throws, and the catch also returns null.
                if (strs != null && strs.Length == 10 && Convert.ToInt32(strs[0]) >= 606 && strs1 != null && strs1.Length == Convert.ToInt32(strs[5]))
                {
                    int nBtns = strs1.Length;
                    int[] places = new int[nBtns];
                    for (int k = 0; k < nBtns; k++)
                    {
                        places[k] = Convert.ToInt32(strs1[k]);
                    }
                    // Only the top-left point is stored, so the constructor rebuilds the frame,
                    // the button points and the square. Stored places are clamped again.
                    ButtonsSketch r = new ButtonsSketch(Convert.ToInt32(strs[1]), Convert.ToBoolean(strs[2]), Auxi_Convert.ToPoint(strs, 3), places, new SolidBrush (Auxi_Convert.ToColor(strs, 6)));
                    return r;
                }

                return null;
            }
            catch { return null; }
        }


        // file interface.
        //  { write the data to the file }
        public void IntoFile(System.IO.BinaryWriter bw)
        {
            try
            {
                // The field order here is the exact order in which FromFile reads them back.
                bw.Write (m_version);
                bw.Write (idCode);
                bw.Write(bSelected);
                Auxi_IO.Write_Point(bw, m_rc.Location);
                bw.Write(this.nBtns);
                Auxi_IO.Write_Color(bw, this.brushBtns.Color);
                for (int k = 0; k < nBtns; k++)
                {
                    bw.Write(places[k]);
                }
            }
            catch { }
        }


        // y := read(br) requires br != nil
        //  { read the data from the file }
        public static ButtonsSketch FromFile(System.IO.BinaryReader br)
        {
            try
            {
                int version = br.ReadInt32 ();
                // An older version returns null after only the version has been read, so the
                // stream is left just past it.
                if (version < 606)
                {
                    return null;
                }
                int idCode = br.ReadInt32();
                bool selected = br.ReadBoolean();
                Point ptA = Auxi_IO.Read_Point(br);
                int nBtns = br.ReadInt32();
                SolidBrush BtnsBrush = new SolidBrush(Auxi_IO.Read_Color(br));
                // A negative count makes the array allocation throw, and the catch returns null.
                int[] placement = new int[nBtns];
                for (int k = 0; k < nBtns; k++)
                {
                    placement[k] = br.ReadInt32();
                }
                // As with the registry, the layout is recomputed from the stored top-left point
                // and the places.
                ButtonsSketch r = new ButtonsSketch(idCode, selected, ptA, placement, BtnsBrush);
                return r;
            }
            catch { return null; }
        }
    }
}

/*
 * Paints the rectangle behind a plot in a fixed order: the background, then vertical and
 * horizontal grid lines at coordinates the caller supplies, then the enabled borders on top. Its
 * look is held in one brush and three pens. CopyView clones the pens, so the copy does not share
 * them with the source. Settings persist in two ways. One is a 29-string registry value, read back
 * by fixed index, which gives null on failure. The other is a binary stream that FromFile must
 * read in the same order IntoFile wrote it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// The area under a plot: background, grids at the tick coordinates of the scales and the
    /// borders that are switched on (order of ShowBorders: left, top, right, bottom). The alpha
    /// of BackColor carries the transparency; 1 means the background is not painted at all.
    /// </summary>
    public class Underlayer
    {
        private static int minSize = 20;

        private RectangleF m_area;
        private SolidBrush m_brushBack = new SolidBrush(Color.White);
        private Pen m_penBorder = new Pen(Color.Black);
        private bool[] m_showBorders = new bool[] { true, true, true, true };
        private Pen m_penHorGrid = new Pen(Color.LightGray);
        private Pen m_penVerGrid = new Pen(Color.LightGray);
        private bool m_bShowHorGrid = true, m_bShowVerGrid = true;

        public Underlayer(RectangleF rc)
        {
            m_area = rc;
            // Both grids start dotted; the border pen keeps the default solid style.
            m_penHorGrid.DashStyle = m_penVerGrid.DashStyle = DashStyle.Dot;
        }

        public static int MinSize { get { return minSize; } }

        public RectangleF Area
        {
            get { return m_area; }
            set { m_area = value; }
        }

        public void Move(int dx, int dy) { m_area.Offset(dx, dy); }

        /// <summary>
        /// Only the rectangle is taken; colours, pens and switches stay as they are.
        /// </summary>
        public void CopySize(Underlayer src) { m_area = src.m_area; }

        /// <summary>Everything except the area.</summary>
        public void CopyView(Underlayer src)
        {
            // Assigning the colour copies it into this object's own brush, so the two backgrounds
            // stay independent.
            BackColor = src.BackColor;
            m_penBorder = (Pen)src.m_penBorder.Clone();
            // The array is cloned as well, so later border switches on either object do not reach
            // the other.
            m_showBorders = (bool[])src.m_showBorders.Clone();
            m_penHorGrid = (Pen)src.m_penHorGrid.Clone();
            m_penVerGrid = (Pen)src.m_penVerGrid.Clone();
            m_bShowHorGrid = src.m_bShowHorGrid;
            m_bShowVerGrid = src.m_bShowVerGrid;
        }

        #region Colours and lines

        public Color BackColor
        {
            get { return m_brushBack.Color; }
            set { m_brushBack.Color = value; }
        }

        /// <summary>Takes only the RGB of the value; the transparency stays.</summary>
        public Color BasicBackColor
        {
            // Example: with the current alpha at 128, assigning opaque red gives red with alpha
            // 128.
            set { m_brushBack.Color = Color.FromArgb(m_brushBack.Color.A, value); }
        }

        /// <summary>0 for an opaque background, 1 for an invisible one.</summary>
        public double Transparency
        {
            // Alpha 255 reads as 0 and alpha 0 reads as 1.
            get { return 1.0 - m_brushBack.Color.A / 255.0; }
            set
            {
                // The value is clamped to [0, 1] first. Example: 0.25 gives 255 * 0.75 = 191.25,
                // rounded to 191. Reading it back gives 1 - 191/255 ≈ 0.251, so a round trip can
                // differ slightly.
                int alpha = Convert.ToInt32(255 * (1.0 - Math.Min(Math.Max(0.0, value), 1.0)));
                m_brushBack.Color = Color.FromArgb(alpha, m_brushBack.Color);
            }
        }

        public Color BorderColor
        {
            get { return m_penBorder.Color; }
            set { m_penBorder.Color = value; }
        }
        public DashStyle BorderStyle
        {
            get { return m_penBorder.DashStyle; }
            set { m_penBorder.DashStyle = value; }
        }
        /// <summary>A copy: change it and assign it back.</summary>
        public bool[] ShowBorders
        {
            // The caller receives a copy, so changing its elements has no effect until the array
            // is assigned back.
            get { return (bool[])m_showBorders.Clone(); }
            // A null array or one whose length is not 4 is ignored without notice.
            set { if (value != null && value.Length == 4) m_showBorders = (bool[])value.Clone(); }
        }

        public Color HorGridColor
        {
            get { return m_penHorGrid.Color; }
            set { m_penHorGrid.Color = value; }
        }
        public DashStyle HorGridStyle
        {
            get { return m_penHorGrid.DashStyle; }
            set { m_penHorGrid.DashStyle = value; }
        }
        public bool ShowHorGrid
        {
            get { return m_bShowHorGrid; }
            set { m_bShowHorGrid = value; }
        }
        public Color VerGridColor
        {
            get { return m_penVerGrid.Color; }
            set { m_penVerGrid.Color = value; }
        }
        public DashStyle VerGridStyle
        {
            get { return m_penVerGrid.DashStyle; }
            set { m_penVerGrid.DashStyle = value; }
        }
        public bool ShowVerGrid
        {
            get { return m_bShowVerGrid; }
            set { m_bShowVerGrid = value; }
        }

        #endregion

        #region Drawing

        /// <summary>Background, grids and borders. xs: x of the vertical grid lines; ys: y of the horizontal ones.</summary>
        public void Draw(Graphics grfx, float[] xs, float[] ys)
        {
            // A fully transparent background is skipped instead of being filled with alpha 0.
            if (m_brushBack.Color.A > 0)
                grfx.FillRectangle(m_brushBack, m_area);
            DrawGrids(grfx, xs, ys);
            PointF[] pts = Auxi_Geometry.Rectangle_Corners(m_area);   // LT, RT, RB, LB
            // Border i (left, top, right, bottom) runs from corner (i + 3) % 4 to corner i.
            for (int i = 0; i < 4; i++)
            {
                // Example for i = 0: (0 + 3) % 4 = 3, so the line runs from LB to LT, which is the
                // left side.
                if (m_showBorders[i])
                    grfx.DrawLine(m_penBorder, pts[(i + 3) % 4], pts[i]);
            }
        }

        public void DrawGrids(Graphics grfx, float[] xs, float[] ys)
        {
            DrawVerGrid(grfx, xs);
            DrawHorGrid(grfx, ys);
        }

        public void DrawHorGrid(Graphics grfx, float[] ys)
        {
            if (!m_bShowHorGrid || ys == null) return;
            // Values outside the area are skipped; a line lying exactly on the top or bottom edge
            // is still drawn.
            foreach (float y in ys)
                if (m_area.Top <= y && y <= m_area.Bottom)
                    grfx.DrawLine(m_penHorGrid, m_area.Left, y, m_area.Right, y);
        }

        public void DrawVerGrid(Graphics grfx, float[] xs)
        {
            if (!m_bShowVerGrid || xs == null) return;
            // The bounds are inclusive here as well, so a line on the left or right edge is drawn
            // over the border position.
            foreach (float x in xs)
                if (m_area.Left <= x && x <= m_area.Right)
                    grfx.DrawLine(m_penVerGrid, x, m_area.Top, x, m_area.Bottom);
        }

        #endregion

        #region Registry and file

        private static void AddColor(List<string> strs, Color clr)
        {
            // Each colour takes four strings in A, R, G, B order, which matches the four-string
            // offsets FromRegistry passes to ToColor.
            strs.AddRange(new string[] { clr.A.ToString(), clr.R.ToString(), clr.G.ToString(), clr.B.ToString() });
        }

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                // Layout: 0-3 area, 4-7 back colour, 8-11 border colour, 12 border style, 13-16
                // border switches, 17-20 horizontal grid colour, 21 its style, 22 its switch,
                // 23-26 vertical grid colour, 27 its style, 28 its switch. That makes 29 strings.
                List<string> strs = new List<string>();
                strs.AddRange(new string[] { m_area.X.ToString(), m_area.Y.ToString(), m_area.Width.ToString(), m_area.Height.ToString() });
                AddColor(strs, BackColor);
                AddColor(strs, BorderColor);
                strs.Add(((int)BorderStyle).ToString());
                foreach (bool b in m_showBorders) strs.Add(b.ToString());
                AddColor(strs, HorGridColor);
                strs.Add(((int)HorGridStyle).ToString());
                strs.Add(m_bShowHorGrid.ToString());
                AddColor(strs, VerGridColor);
                strs.Add(((int)VerGridStyle).ToString());
                strs.Add(m_bShowVerGrid.ToString());
                // The value name is strAdd itself, with no prefix, and any exception is swallowed,
                // so a failed write goes unnoticed.
                regkey.SetValue(strAdd, strs.ToArray(), RegistryValueKind.MultiString);
            }
            catch
            { }
        }

        /// <summary>Null when the value is missing or cannot be read.</summary>
        public static Underlayer FromRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(strAdd);
                // Fewer than the 29 strings written by IntoRegistry means the value cannot be
                // read, so null is returned.
                if (strs == null || strs.Length < 29) return null;
                Underlayer und = new Underlayer(Auxi_Convert.ToRectangleF(strs, 0));
                und.BackColor = Auxi_Convert.ToColor(strs, 4);
                und.BorderColor = Auxi_Convert.ToColor(strs, 8);
                und.BorderStyle = (DashStyle)Convert.ToInt32(strs[12]);
                // The field is written directly, because the ShowBorders setter accepts only a
                // whole array.
                for (int i = 0; i < 4; i++) und.m_showBorders[i] = Convert.ToBoolean(strs[13 + i]);
                und.HorGridColor = Auxi_Convert.ToColor(strs, 17);
                und.HorGridStyle = (DashStyle)Convert.ToInt32(strs[21]);
                und.ShowHorGrid = Convert.ToBoolean(strs[22]);
                und.VerGridColor = Auxi_Convert.ToColor(strs, 23);
                und.VerGridStyle = (DashStyle)Convert.ToInt32(strs[27]);
                und.ShowVerGrid = Convert.ToBoolean(strs[28]);
                return und;
            }
            catch
            {
                return null;
            }
        }

        public void IntoFile(BinaryWriter bw)
        {
            // The order of the writes here is the only contract with FromFile; it has no markers
            // or count.
            Auxi_IO.Write_RectangleF(bw, m_area);
            Auxi_IO.Write_Color(bw, BackColor);
            Auxi_IO.Write_Pen(bw, m_penBorder);
            foreach (bool b in m_showBorders) bw.Write(b);
            Auxi_IO.Write_Pen(bw, m_penHorGrid);
            bw.Write(m_bShowHorGrid);
            Auxi_IO.Write_Pen(bw, m_penVerGrid);
            bw.Write(m_bShowVerGrid);
        }

        public static Underlayer FromFile(BinaryReader br)
        {
            // Unlike FromRegistry, there is no catch here, so a read error from the stream reaches
            // the caller.
            Underlayer und = new Underlayer(Auxi_IO.Read_RectangleF(br));
            und.BackColor = Auxi_IO.Read_Color(br);
            // The pens are replaced by the ones read from the stream, not copied into the existing
            // pens.
            und.m_penBorder = Auxi_IO.Read_Pen(br);
            for (int i = 0; i < 4; i++) und.m_showBorders[i] = br.ReadBoolean();
            und.m_penHorGrid = Auxi_IO.Read_Pen(br);
            und.m_bShowHorGrid = br.ReadBoolean();
            und.m_penVerGrid = Auxi_IO.Read_Pen(br);
            und.m_bShowVerGrid = br.ReadBoolean();
            return und;
        }

        #endregion
    }
}

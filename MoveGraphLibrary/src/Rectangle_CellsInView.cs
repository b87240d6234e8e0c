using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A grid of equal cells inside a 1-pixel border (room for a 3D border), with at least
    /// MinCellsInView cells. Dragging the right side or the right-bottom corner sets the number of
    /// columns, dragging the bottom side the number of rows; the other number follows so that all
    /// MinCellsInView cells stay in view. Cells are numbered row by row from the top left; the
    /// contents are painted by the draw delegate.
    /// </summary>
    public class Rectangle_CellsInView : GraphicalObject
    {
        private const string nameMain = "Rectangle_CellsInView_";
        private int m_version = 701;

        /// <summary>
        /// Node numbers: the right-bottom corner, the right side, the bottom side, the whole area.
        /// </summary>
        private const int Node_Corner = 0;
        private const int Node_Right = 1;
        private const int Node_Bottom = 2;
        private const int Node_Area = 3;

        private Form m_form;
        private Mover m_supervisor;
        private PointF m_ptLT;      // left top of the area, border included
        private int m_minCells;
        private float m_cellW, m_cellH;
        private int m_rows, m_columns;
        private Delegate_Draw m_draw;
        private Cursor cursorArea = Cursors.SizeAll;

        /// <summary>
        /// The number of columns is the number of whole cells in the width of area (less the
        /// border), kept between 1 and minCellsInView; the rows follow.
        /// </summary>
        public Rectangle_CellsInView(Form frm, Mover mvr, RectangleF area, int minCellsInView, float cellW, float cellH,
                                     Delegate_Draw drawmethod)
        {
            m_form = frm;
            m_supervisor = mvr;
            m_ptLT = area.Location;
            m_minCells = Math.Max(1, minCellsInView);
            m_cellW = Math.Max(1, Math.Abs(cellW));
            m_cellH = Math.Max(1, Math.Abs(cellH));
            m_draw = drawmethod;
            SetColumns(Convert.ToInt32(Math.Floor((area.Width - 2) / m_cellW)));
        }

        private void SetColumns(int nColumns)
        {
            m_columns = Math.Min(Math.Max(1, nColumns), m_minCells);
            m_rows = (m_minCells + m_columns - 1) / m_columns;
        }
        private void SetRows(int nRows)
        {
            m_rows = Math.Min(Math.Max(1, nRows), m_minCells);
            m_columns = (m_minCells + m_rows - 1) / m_rows;
        }

        public int MinCellsInView { get { return m_minCells; } }
        public float CellWidth { get { return m_cellW; } }
        public float CellHeight { get { return m_cellH; } }
        public int Rows { get { return m_rows; } }
        public int Columns { get { return m_columns; } }

        /// <summary>
        /// The whole area: the cells and the 1-pixel border around them.
        /// </summary>
        public RectangleF Area
        {
            get { return new RectangleF(m_ptLT, new SizeF(m_columns * m_cellW + 2, m_rows * m_cellH + 2)); }
        }
        public RectangleF RectAround { get { return Area; } }

        /// <summary>
        /// Left top corner of the first cell.
        /// </summary>
        public PointF Location
        {
            get { return new PointF(m_ptLT.X + 1, m_ptLT.Y + 1); }
        }

        public RectangleF CellArea(int iCell)
        {
            PointF pt = Location;
            return new RectangleF(pt.X + (iCell % m_columns) * m_cellW, pt.Y + (iCell / m_columns) * m_cellH, m_cellW, m_cellH);
        }

        /// <summary>
        /// Number of the cell under the point, or -1 when the point is not on the cells.
        /// </summary>
        public int OccupiedCell(Point pt)
        {
            PointF ptLT = Location;
            if (pt.X < ptLT.X || pt.Y < ptLT.Y)
                return -1;
            int col = Convert.ToInt32(Math.Floor((pt.X - ptLT.X) / m_cellW));
            int row = Convert.ToInt32(Math.Floor((pt.Y - ptLT.Y) / m_cellH));
            if (col >= m_columns || row >= m_rows)
                return -1;
            return row * m_columns + col;
        }

        /// <summary>
        /// Cursor over the area; takes effect when DefineCover next rebuilds the cover.
        /// </summary>
        public Cursor AreaCursor
        {
            set { cursorArea = value; }
        }

        public void Draw(Graphics grfx)
        {
            if (Visible && m_draw != null)
                m_draw(grfx);
        }

        /// <summary>
        /// MoveNode works from the mouse position alone, so a press has nothing to prepare.
        /// </summary>
        public void Press(Point ptMouse, MouseButtons catcher, int iNode)
        {
        }

        public void IntoMover(Mover mv, int iPos)
        {
            if (Visible)
                mv.Insert(Math.Min(Math.Max(0, iPos), mv.Count), this);
        }

        public override void DefineCover()
        {
            RectangleF rc = Area;
            PointF ptRT = new PointF(rc.Right, rc.Top);
            PointF ptRB = new PointF(rc.Right, rc.Bottom);
            PointF ptLB = new PointF(rc.Left, rc.Bottom);
            CoverNode[] nodes = new CoverNode[4];
            nodes[Node_Corner] = new CoverNode(Node_Corner, ptRB, 5, Cursors.SizeNWSE);
            nodes[Node_Right] = new CoverNode(Node_Right, ptRT, ptRB, 3, Cursors.SizeWE);
            nodes[Node_Bottom] = new CoverNode(Node_Bottom, ptLB, ptRB, 3, Cursors.SizeNS);
            nodes[Node_Area] = new CoverNode(Node_Area, Auxi_Geometry.Rectangle_Corners(rc), cursorArea);
            cover = new Cover(nodes);
            if (TransparentForMover)
                cover.SetBehaviour(Behaviour.Transparent);
        }

        public override void Move(int dx, int dy)
        {
            m_ptLT.X += dx;
            m_ptLT.Y += dy;
        }

        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
                return false;
            if (iNode == Node_Area)
            {
                Move(dx, dy);
                return true;
            }
            int rows = m_rows, columns = m_columns;
            PointF pt = Location;
            if (iNode == Node_Bottom)
                SetRows(Convert.ToInt32((ptMouse.Y - pt.Y) / m_cellH));
            else
                SetColumns(Convert.ToInt32((ptMouse.X - pt.X) / m_cellW));
            if (rows == m_rows && columns == m_columns)
                return false;
            DefineCover();
            return true;
        }

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                RectangleF rc = Area;
                regkey.SetValue(nameMain + strAdd, new string[] {
                    m_version.ToString(),
                    rc.Left.ToString(), rc.Top.ToString(), rc.Width.ToString(), rc.Height.ToString(),
                    m_minCells.ToString(), m_cellW.ToString(), m_cellH.ToString(), ID.ToString() },
                    RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static Rectangle_CellsInView FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd,
                                                         Delegate_Draw drawmethod)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(nameMain + strAdd);
                if (frm == null || mvr == null || strs == null || strs.Length != 9 || Convert.ToInt32(strs[0]) != 701)
                    return null;
                Rectangle_CellsInView rciv = new Rectangle_CellsInView(frm, mvr, Auxi_Convert.ToRectangleF(strs, 1),
                    Convert.ToInt32(strs[5]), Convert.ToSingle(strs[6]), Convert.ToSingle(strs[7]), drawmethod);
                rciv.ID = Convert.ToInt64(strs[8]);
                return rciv;
            }
            catch { return null; }
        }
    }
}

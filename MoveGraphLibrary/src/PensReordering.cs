using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// ColorsReordering for pens: each colour sample stands for a pen, which keeps its width and
    /// dash style while the samples are reordered, inserted or removed.
    /// </summary>
    public class PensReordering : ColorsReordering
    {
        private List<Pen> m_pens = new List<Pen>();

        public PensReordering(Form frm, Mover mvr, RectangleF rc, RectRange range, List<Pen> pens)
            : base(frm, mvr, rc, range, pens == null ? null : pens.ConvertAll(pn => pn.Color))
        {
            if (pens != null)
                m_pens = pens.ConvertAll(pn => (Pen)pn.Clone());
            MatchPens();
        }

        // The base may add predefined colours (fewer than its minimum); each sample gets a pen.
        private void MatchPens()
        {
            for (int i = m_pens.Count; i < BrushesNumber; i++)
                m_pens.Add(new Pen(GetColor(i)));
            if (m_pens.Count > BrushesNumber)
                m_pens.RemoveRange(BrushesNumber, m_pens.Count - BrushesNumber);
        }

        /// <summary>A list shorter than two pens is ignored, as by ColorsReordering.Colors.</summary>
        public void SetPens(List<Pen> pens)
        {
            if (pens == null || pens.Count < 2) return;
            Colors = pens.ConvertAll(pn => pn.Color);
            m_pens = pens.ConvertAll(pn => (Pen)pn.Clone());
        }

        /// <summary>Copies of the pens in the current order.</summary>
        public List<Pen> Pens
        {
            get { return m_pens.ConvertAll(pn => (Pen)pn.Clone()); }
        }

        public int PensNumber { get { return m_pens.Count; } }

        public Color GetPenColor(int iPen) { return GetColor(iPen); }

        public void SetPenColor(int iPen, Color clr)
        {
            iPen = Math.Min(Math.Max(0, iPen), m_pens.Count - 1);
            ChangeColor(iPen, clr);
            m_pens[iPen].Color = clr;
        }

        public void InsertPen(int iPos, Color clr)
        {
            iPos = Math.Min(Math.Max(0, iPos), m_pens.Count);
            InsertColor(iPos, clr);
            m_pens.Insert(iPos, new Pen(clr));
        }

        public bool RemovePen(int iPos)
        {
            if (!RemoveColor(iPos)) return false;
            m_pens.RemoveAt(iPos);
            MatchPens();
            return true;
        }

        /// <summary>Reorders the pens as the base reorders its brushes; true if the order changed.</summary>
        public new bool Release(int iNode)
        {
            List<SolidBrush> before = new List<SolidBrush>(Brushes);
            bool bChanged = base.Release(iNode);
            if (bChanged)
            {
                List<Pen> pens = m_pens;
                m_pens = Brushes.ConvertAll(br => pens[before.IndexOf(br)]);
            }
            return bChanged;
        }

        public void IntoMover(Mover mvr, int iPos)
        {
            mvr.Insert(iPos, this);
        }

        /// <summary>Restores the place, size range and colours; widths and styles come with the next SetPens.</summary>
        public static new PensReordering FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            ColorsReordering cr = ColorsReordering.FromRegistry(frm, mvr, regkey, strAdd);
            if (cr == null) return null;
            PensReordering pr = new PensReordering(frm, mvr, cr.RectAround,
                Auxi_Convert.ToRectRange((string[])regkey.GetValue("ColorsReordering" + strAdd), 5),
                cr.Colors.ConvertAll(clr => new Pen(clr)));
            pr.Movable = cr.Movable;
            pr.Visible = cr.Visible;
            pr.VisibleAsMember = cr.VisibleAsMember;
            pr.TransparentForMover = cr.TransparentForMover;
            return pr;
        }
    }
}

/*
 * Makes the rectangle part of a union on top of Rectangle_Uni. It can copy itself with the same
 * size, angle and flags to a new centre. It finds its parent's index in the mover through
 * ParentID, and it saves its geometry and flags to the registry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// The rectangle of Element_forUnion: a Rectangle_Uni with the flags of a union part.
    /// </summary>
    public class Rectangle_forUnion : Rectangle_Uni
    {
        private int m_version = 825;
        /// <summary>
        /// The value name is this prefix plus the caller's suffix; for example, suffix "3" gives
        /// "Rectangle_forUnion_3".
        /// </summary>
        private const string nameMain = "Rectangle_forUnion_";

        public Rectangle_forUnion(Form frm, Mover mvr, PointF center, float w, float h, double angleDegree, Color clr)
            : base(frm, mvr, center, w, h, angleDegree, clr, RectangleF.Empty)
        {
        }

        public Rectangle_forUnion Copy(Form frm, Mover mvr, PointF ptC)
        {
            // The copy keeps ParentID and the border and behaviour flags. UnionPart and LineAsNode
            // are auto-properties, so they start false on it.
            Rectangle_forUnion rect = new Rectangle_forUnion(frm, mvr, ptC, Width, Height, Angle_Degree, Color);
            rect.ParentID = ParentID;
            rect.Border_Color = Border_Color;
            rect.Border_DashStyle = Border_DashStyle;
            rect.Border_Width = Border_Width;
            rect.ShowBorder = ShowBorder;
            rect.Resizable = Resizable;
            rect.Rotatable = Rotatable;
            rect.Movable = Movable;
            rect.TransparentForMover = TransparentForMover;
            return rect;
        }

        /// <summary>The smallest rectangle around the turned rectangle.</summary>
        public RectangleF RectAround
        {
            get { return Auxi_Geometry.RectangleAroundPoints(Corners); }
        }

        public void IntoMover(Mover mv, int iPos)
        {
            mv.Insert(iPos, this);
        }

        /// <summary>Flags of a part of a union; ParentInMover is the index of the parent in the mover, or -1.</summary>
        public bool UnionPart { get; set; }
        public bool LineAsNode { get; set; }
        public int ParentInMover { get { return Supervisor.FoundByID(ParentID); } }
        public PointF InfoPoint { get { return Center; } }

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                // Fifteen strings in this order, starting with the version. ParentID and the union
                // flags are not among them. Any exception while writing is swallowed.
                regkey.SetValue(nameMain + strAdd, new string[] {
                        m_version.ToString(), Center.X.ToString(), Center.Y.ToString(), Width.ToString(), Height.ToString(),
                        Angle_Degree.ToString(), Color.A.ToString(), Color.R.ToString(), Color.G.ToString(), Color.B.ToString(),
                        ShowBorder.ToString(), Resizable.ToString(), Rotatable.ToString(), Movable.ToString(), Visible.ToString() },
                    RegistryValueKind.MultiString);
            }
            catch { }
        }
    }
}

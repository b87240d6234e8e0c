using System;
using System.Drawing;
using System.Windows.Forms;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// The ring of Element_forUnion: a Ring_Uni with the flags of a union part.
    /// </summary>
    public class Ring_forUnion : Ring_Uni
    {
        public Ring_forUnion(Form frm, Mover mvr, PointF center, float rInner, float rOuter, double angleDegree, Color clr)
            : base(frm, mvr, center, rInner, rOuter, angleDegree, clr)
        {
        }

        public new Ring_forUnion Copy(Form frm, Mover mvr, PointF ptC)
        {
            return CopyInto(new Ring_forUnion(frm, mvr, ptC, RadiusInner, RadiusOuter, Angle_Degree, Color));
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
    }
}

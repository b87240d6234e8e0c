using System;
using System.Drawing;
using System.Windows.Forms;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
    /// <summary>
    /// The circle of Element_forUnion: a Circle_Unicolored with an initial angle and the flags of a union part.
    /// </summary>
    public class Circle_forUnion : Circle_Unicolored
    {
        public Circle_forUnion(Form frm, Mover mvr, PointF center, float radius, double angleDegree, Color clr)
            : base(frm, mvr, center, radius, clr)
        {
            Angle_Degree = angleDegree;
        }

        public new Circle_forUnion Copy(Form frm, Mover mvr, PointF ptC)
        {
            return CopyInto(new Circle_forUnion(frm, mvr, ptC, Radius, Angle_Degree, Color));
        }

        /// <summary>Flags of a part of a union; ParentInMover is the index of the parent in the mover, or -1.</summary>
        public bool UnionPart { get; set; }
        public bool LineAsNode { get; set; }
        public int ParentInMover { get { return Supervisor.FoundByID(ParentID); } }
        public PointF InfoPoint { get { return Center; } }
    }
}

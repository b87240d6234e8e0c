/*
 * Keeps a rotatable text comment tied to a parent point by storing the comment's angle and
 * distance from that point rather than only its absolute position. Constructors derive that pair
 * from a given angle and distance, an absolute point, an offset or an existing text. Moving the
 * parent re-places the comment from the stored pair, and dragging the comment re-derives the pair.
 * An optional location delegate, gated by a flag, can override the pair whenever UpdateLocation
 * runs. The pair is persisted only as a parent point and flag; the base text part is stored
 * separately.
 */
namespace MoveGraphLibrary
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class CommentToPoint : Text_Rotatable
    {
        /// <summary>
        /// Anchor point; the comment's Location is always recomputed from it plus angleToCmnt and
        /// distToCmnt.
        /// </summary>
        private PointF ptParent;
        /// <summary>
        /// Stored in radians after LimitedRadian, unlike the degree arguments the constructors
        /// take.
        /// </summary>
        private double angleToCmnt;
        /// <summary>
        /// Kept non-negative by every setter and constructor through Math.Abs.
        /// </summary>
        private double distToCmnt;

        private Delegate_Location CalcLocation;

        /// <summary>
        /// Written as the first registry string; FromRegistry compares against the literal 701, so
        /// changing this alone makes saved data unreadable.
        /// </summary>
        private int m_version = 701;
        private bool bUseCalcMethod = true;

        /// <summary>
        /// The base position is computed from the degree angle converted to radians and the
        /// absolute distance, so a negative fDist places the text on the same ray as its positive
        /// value.
        /// </summary>
        public CommentToPoint(Form frm, PointF ptPar, double angleToCmnt_Degree,
            double fDist, string txt, Font fnt, double angleDegree, Color clr)
            : base(frm, Auxi_Geometry.PointToPoint(
                ptPar, Auxi_Convert.DegreeToRadian(angleToCmnt_Degree), Math.Abs(fDist)),
                txt, fnt, angleDegree, clr)
        {
            this.ptParent = ptPar;
            this.angleToCmnt = Auxi_Common.LimitedRadian(Auxi_Convert.DegreeToRadian(angleToCmnt_Degree));
            this.distToCmnt = Math.Abs(fDist);
        }
        public CommentToPoint(Form frm, PointF ptPar, double angleToCmnt_Degree, double fDist, string txt,
            Font fnt, double angleDegree)
            : this(frm, ptPar, angleToCmnt_Degree, fDist, txt, fnt, angleDegree, frm.ForeColor)
        { }
        public CommentToPoint(Form frm, PointF ptPar, double angleToCmnt_Degree, double fDist, string txt,
            Font fnt, Color clr)
            : this(frm, ptPar, angleToCmnt_Degree, fDist, txt, fnt, 0.0, clr)
        { }
        public CommentToPoint(Form frm, PointF ptPar, double angleToCmnt_Degree, double fDist, string txt,
            Color clr, double angleDegree)
            : this(frm, ptPar, angleToCmnt_Degree, fDist, txt, frm.Font, angleDegree, clr)
        { }
        public CommentToPoint(Form frm, PointF ptPar, double angleToCmnt_Degree, double fDist, string txt, Font fnt)
            : this(frm, ptPar, angleToCmnt_Degree, fDist, txt, fnt, 0.0, frm.ForeColor)
        { }
        public CommentToPoint(Form frm, PointF ptPar, double angleToCmnt_Degree, double fDist, string txt,
            double angleDegree)
            : this(frm, ptPar, angleToCmnt_Degree, fDist, txt, frm.Font, angleDegree, frm.ForeColor)
        { }
        public CommentToPoint(Form frm, PointF ptPar, double angleToCmnt_Degree, double fDist,
            string txt, Color clr)
            : this(frm, ptPar, angleToCmnt_Degree, fDist, txt, frm.Font, 0.0, clr)
        { }
        public CommentToPoint(Form frm, PointF ptPar, double angleToCmnt_Degree, double fDist, string txt)
            : this(frm, ptPar, angleToCmnt_Degree, fDist, txt, frm.Font, 0.0, frm.ForeColor)
        { }

        /// <summary>
        /// Derives the stored pair from an absolute point: parent (100,100) and comment (130,140)
        /// give a distance of 50.
        /// </summary>
        public CommentToPoint(Form frm, PointF ptPar, PointF ptCmnt, string txt, Font fnt, double angleDegree, Color clr)
            : base(frm, ptCmnt, txt, fnt, angleDegree, clr)
        {
            this.ptParent = ptPar;
            this.angleToCmnt = Auxi_Geometry.Angle(this.ptParent, ptCmnt);
            this.distToCmnt = Auxi_Geometry.Distance(this.ptParent, ptCmnt);
        }
        /// <summary>
        /// The offset is added to the parent, so a SizeF of (30,40) behaves like the absolute point
        /// 30 right and 40 below.
        /// </summary>
        public CommentToPoint(Form frm, PointF ptPar, SizeF shiftPointToCmnt, string txt, Font fnt, double angleDegree, Color clr)
            : this(frm, ptPar, ptPar + shiftPointToCmnt, txt, fnt, angleDegree, clr)
        { }

        /// <summary>
        /// Copies every listed display and mover setting from the source text, then derives angle
        /// and distance from its current Location; used by both loaders.
        /// </summary>
        public CommentToPoint(Form frm, PointF ptPar, Text_Rotatable txtrot)
            : base(frm, txtrot.Location, txtrot.Text, txtrot.Font, txtrot.Angle_Degree, txtrot.Color)
        {
            this.BackColor = txtrot.BackColor;
            this.Rotatable = txtrot.Rotatable;
            this.ID = txtrot.ID;
            this.Movable = txtrot.Movable;
            this.Visible = txtrot.Visible;
            this.VisibleAsMember = txtrot.VisibleAsMember;
            this.TransparentForMover = txtrot.TransparentForMover;

            this.ptParent = ptPar;
            PointF ptCmnt = txtrot.Location;
            this.angleToCmnt = Auxi_Geometry.Angle(this.ptParent, ptCmnt);
            this.distToCmnt = Auxi_Geometry.Distance(this.ptParent, ptCmnt);
        }

        public sealed override bool ShowCover
        {
            get { return false; }
        }

        /// <summary>
        /// A null delegate makes UpdateLocation fall back to the stored angle and distance.
        /// </summary>
        public void SetCalcMethod(Delegate_Location calcMethod)
        {
            CalcLocation = calcMethod;
        }

        public PointF ParentPoint
        {
            get { return this.ptParent; }
            set
            {
                this.ptParent = value;
                this.Location = Auxi_Geometry.PointToPoint(this.ptParent, this.angleToCmnt, this.distToCmnt);
                // Runs after Location is already set, so an active delegate can still override the
                // position and reset the stored pair.
                UpdateLocation();
            }
        }

        public double AngleToComment
        {
            get { return this.angleToCmnt; }
            // Unlike ParentPoint, this setter does not call UpdateLocation, so the delegate is not
            // consulted here.
            set
            {
                this.angleToCmnt = Auxi_Common.LimitedRadian(value);
                this.Location = Auxi_Geometry.PointToPoint(this.ptParent, this.angleToCmnt, this.distToCmnt);
            }
        }

        public double Distance
        {
            get { return this.distToCmnt; }
            set
            {
                this.distToCmnt = Math.Abs(value);
                this.Location = Auxi_Geometry.PointToPoint(this.ptParent, this.angleToCmnt, this.distToCmnt);
            }
        }

        /// <summary>
        /// When the flag is set and a delegate exists, the delegate's point replaces the stored
        /// pair before Location is rebuilt from it.
        /// </summary>
        public void UpdateLocation()
        {
            if (bUseCalcMethod == true && CalcLocation != null)
            {
                PointF ptCalc = CalcLocation();
                angleToCmnt = Auxi_Geometry.Angle(ptParent, ptCalc);
                distToCmnt = Auxi_Geometry.Distance(ptParent, ptCalc);
            }
            this.Location = Auxi_Geometry.PointToPoint(this.ptParent, this.angleToCmnt, this.distToCmnt);
        }

        public bool UseCalcMethod
        {
            get { return bUseCalcMethod; }
            set { bUseCalcMethod = value; }
        }

        /// <summary>
        /// Re-deriving the pair after the base move keeps the dragged offset when the parent moves
        /// later.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            base.Move(dx, dy);
            this.angleToCmnt = Auxi_Geometry.Angle(ptParent, Location);
            this.distToCmnt = Auxi_Geometry.Distance(ptParent, Location);
        }

        /// <summary>
        /// Writes the base text under name plus "_base" and a four-string value under name; any
        /// exception is swallowed, so a failed write gives no signal.
        /// </summary>
        public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string name)
        {
            try
            {
                base.IntoRegistry(regkey, name + "_base");
                regkey.SetValue(name,
                    new string[] { m_version.ToString(),
                        this.ptParent.X.ToString(), this.ptParent.Y.ToString(), bUseCalcMethod.ToString() },
                    Microsoft.Win32.RegistryValueKind.MultiString);
            }
            catch
            { }
        }

        /// <summary>
        /// Returns null unless the value has exactly four strings, the version matches, and the
        /// base text loads; parse or cast errors also yield null.
        /// </summary>
        public static CommentToPoint FromRegistry(Form form, Microsoft.Win32.RegistryKey regkey,
            string name, Delegate_Location calcMethod)
        {
            try
            {
                string[] sVal = (string[])regkey.GetValue(name);
                if (form != null && sVal != null && sVal.Length == 4 && Convert.ToInt32(sVal[0]) == 701)
                {
                    Text_Rotatable txtrot = Text_Rotatable.FromRegistry(form, regkey, name + "_base");
                    if (txtrot != null)
                    {
                        CommentToPoint cmntPt = new CommentToPoint(form, Auxi_Convert.ToPointF(sVal, 1), txtrot);
                        if (cmntPt != null)
                        {
                            cmntPt.UseCalcMethod = Convert.ToBoolean(sVal[3]);
                            cmntPt.SetCalcMethod(calcMethod);
                            // Called after the delegate is set so that a saved true flag
                            // immediately snaps the comment to the delegate's point.
                            cmntPt.UpdateLocation();
                            return cmntPt;
                        }
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The parent point comes from the caller, not the stream, and the flag is derived from
        /// whether calcMethod is null rather than read back.
        /// </summary>
        public static CommentToPoint FromFile(Form form, PointF ptPar, BinaryReader br, Delegate_Location calcMethod)
        {
            try
            {
                Text_Rotatable txtrot = Text_Rotatable.FromFile(form, br);
                if (txtrot != null)
                {
                    CommentToPoint cmntPt = new CommentToPoint(form, ptPar, txtrot);
                    if (cmntPt != null)
                    {
                        if (calcMethod != null)
                        {
                            cmntPt.UseCalcMethod = true;
                            cmntPt.SetCalcMethod(calcMethod);
                            cmntPt.UpdateLocation();
                        }
                        else
                        {
                            cmntPt.UseCalcMethod = false;
                            cmntPt.SetCalcMethod(null);
                        }
                        return cmntPt;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
    }
}

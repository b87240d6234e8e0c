/*
 * Attaches a rotatable text to a rectangle through two coefficients, so the text's location is
 * derived from the parent rectangle and can follow it when the rectangle changes. Constructors
 * either take the coefficients and compute the location, or take a location (given, or derived
 * from a side placement) and compute the coefficients. Operations keep the pair in step:
 * coefficient changes and ParentRect assignments recompute Location, while Move and SetParentRect
 * recompute the coefficients from the current Location. Instances can be copied onto another
 * rectangle and rebuilt from a registry string array or a binary stream.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MoveGraphLibrary
{
    public class CommentToRect : Text_Rotatable
    {
        #region Variables

        /// <summary>
        /// The parent rectangle on which this comment lies.
        /// </summary>
        private RectangleF m_rcParent;

        /// <summary>
        /// The x-axis coefficient of the comment (for scale-free relative positioning).
        /// </summary>
        private double m_xCoef;

        /// <summary>
        /// The y-axis coefficient of the comment (for scale-free relative positioning).
        /// </summary>
        private double m_yCoef;

        /// <summary>
        /// The version.
        /// </summary>
        private int m_version = 801;

        #endregion

        #region Constructors

        /// <summary>
        /// Primary coefficient-based constructor: the base receives the location computed from rc
        /// and the coefficients, and the same coefficients are stored unchanged, with no round trip
        /// through CoefficientsByLocation.
        /// </summary>
        public CommentToRect(Form frm, RectangleF rc, double xcoef, double ycoef, string txt, Font fnt, double ang_Deg, Color clr)
            : base(frm, Auxi_Geometry.LocationByCoefficients(rc, xcoef, ycoef), txt, fnt, ang_Deg, clr)
        {
            m_rcParent = rc;
            m_xCoef = xcoef;
            m_yCoef = ycoef;
        }

        /// <summary>
        /// The overloads in this group only fill gaps: a missing colour becomes frm.ForeColor, a
        /// missing font frm.Font and a missing angle 0, so frm must not be null or the default
        /// lookup throws.
        /// </summary>
        public CommentToRect(Form frm, RectangleF rc, double xcoef, double ycoef, string txt, Font fnt, double ang_Deg)
            : this(frm, rc, xcoef, ycoef, txt, fnt, ang_Deg, frm.ForeColor)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, double xcoef, double ycoef, string txt, Font fnt, Color clr)
            : this(frm, rc, xcoef, ycoef, txt, fnt, 0.0, clr)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, double xcoef, double ycoef, string txt, double ang_Deg, Color clr)
            : this(frm, rc, xcoef, ycoef, txt, frm.Font, ang_Deg, clr)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, double xcoef, double ycoef, string txt, Color clr, double ang_Deg)
            : this(frm, rc, xcoef, ycoef, txt, frm.Font, ang_Deg, clr)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, double xcoef, double ycoef, string txt, Font fnt)
            : this(frm, rc, xcoef, ycoef, txt, fnt, 0.0, frm.ForeColor)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, double xcoef, double ycoef, string txt, double ang_Deg)
            : this(frm, rc, xcoef, ycoef, txt, frm.Font, ang_Deg, frm.ForeColor)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, double xcoef, double ycoef, string txt, Color clr)
            : this(frm, rc, xcoef, ycoef, txt, frm.Font, 0.0, clr)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, double xcoef, double ycoef, string txt)
            : this(frm, rc, xcoef, ycoef, txt, frm.Font, 0.0, frm.ForeColor)
        {
            
        }

        /// <summary>
        /// Primary location-based constructor, the counterpart of the coefficient one: the text is
        /// placed at pt as given, and the coefficients are then derived from pt and rc.
        /// </summary>
        public CommentToRect(Form frm, RectangleF rc, PointF pt, string txt, Font fnt, double ang_Deg, Color clr)
            : base(frm, pt, txt, fnt, ang_Deg, clr)
        {
            m_rcParent = rc;
            // The fields are passed as out arguments, so they are filled in directly by the
            // helper.
            Auxi_Geometry.CoefficientsByLocation(m_rcParent, pt, out m_xCoef, out m_yCoef);
        }

        /// <summary>
        /// Same defaulting as the coefficient overloads: colour from frm.ForeColor, font from
        /// frm.Font, angle 0.
        /// </summary>
        public CommentToRect(Form frm, RectangleF rc, PointF pt, string txt, Font fnt, double ang_Deg)
            : this(frm, rc, pt, txt, fnt, ang_Deg, frm.ForeColor)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, PointF pt, string txt, Font fnt, Color clr)
            : this(frm, rc, pt, txt, fnt, 0.0, clr)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, PointF pt, string txt, double ang_Deg, Color clr)
            : this(frm, rc, pt, txt, frm.Font, ang_Deg, clr)
        {
            
        }

        public CommentToRect(Form frm, RectangleF rc, PointF pt, string txt, Color clr, double ang_Deg)
            : this(frm, rc, pt, txt, frm.Font, ang_Deg, clr)
        {
            
        }

        public CommentToRect(Form frm, RectangleF rc, PointF pt, string txt, Font fnt)
            : this(frm, rc, pt, txt, fnt, 0.0, frm.ForeColor)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, PointF pt, string txt, double ang_Deg)
            : this(frm, rc, pt, txt, frm.Font, ang_Deg, frm.ForeColor)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, PointF pt, string txt, Color clr)
            : this(frm, rc, pt, txt, frm.Font, 0.0, clr)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, PointF pt, string txt)
            : this(frm, rc, pt, txt, frm.Font, 0.0, frm.ForeColor)
        {

        }

        /// <summary>
        /// Side-based placement: the text is measured with fnt, the size goes to
        /// RectangleToRectangle together with rc, side, alignment and space, and the middle of the
        /// returned rectangle becomes pt for the location-based constructor, which then derives the
        /// coefficients.
        /// </summary>
        public CommentToRect(Form frm, RectangleF rc, Side side, SideAlignment alignment, float space, string txt, Font fnt, double ang_Deg, Color clr)
            : this(frm, rc, 
            Auxi_Geometry.Middle(Auxi_Geometry.RectangleToRectangle(rc, side, alignment, space, 
            Auxi_Geometry.String_Measure(frm, txt, fnt))), 
            txt, fnt, ang_Deg, clr)
        {
            
        }

        public CommentToRect(Form frm, RectangleF rc, Side side, SideAlignment alignment, float space, string txt, Font fnt, Color clr)
            : this(frm, rc, side, alignment, space, txt, fnt, 0.0, clr)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, Side side, SideAlignment alignment, float space, string txt, Font fnt)
            : this(frm, rc, side, alignment, space, txt, fnt, frm.ForeColor)
        {

        }

        public CommentToRect(Form frm, RectangleF rc, Side side, SideAlignment alignment, float space, string txt, Color clr)
            : this(frm, rc, side, alignment, space, txt, frm.Font, clr)
        {
            
        }

        /// <summary>
        /// Fills in font, angle 0 and colour in one step rather than chaining through the other
        /// side-based overloads.
        /// </summary>
        public CommentToRect(Form frm, RectangleF rc, Side side, SideAlignment alignment, float space, string txt)
            : this(frm, rc, side, alignment, space, txt, frm.Font, 0.0, frm.ForeColor)
        {
            
        }

        #endregion

        #region Copying

        public static CommentToRect Copy(Form frm, RectangleF rc, CommentToRect src)
        {
            // Reuses the source's coefficients on the new rectangle rc, so the copy keeps the same
            // relative placement rather than the same absolute point; ParentID is carried over
            // explicitly because the constructor does not set it.
            CommentToRect cmntNew = new CommentToRect(frm, rc, src.XCoefficient, src.YCoefficient, String.Copy(src.Text), src.Font, src.Angle_Degree, src.Color);
            cmntNew.ParentID = src.ParentID;
            return cmntNew;
        }

        public CommentToRect Copy(Form frm)
        {
            // Copies onto the same parent rectangle with the same coefficients; only the owning
            // form can differ.
            CommentToRect cmntNew = new CommentToRect(frm, m_rcParent, m_xCoef, m_yCoef, String.Copy(this.Text), Font, Angle_Degree, Color);
            cmntNew.ParentID = ParentID;

            return cmntNew;
        }

        #endregion

        #region Comparing

        /// <summary>
        /// Sealed, so derived classes cannot turn the cover display back on.
        /// </summary>
        public sealed override bool ShowCover
        {
            get
            {
                return false;
            }
        }

        public bool IsEqual(CommentToRect cmntCompare)
        {
            // Equal only if the base text properties match and the parent rectangle and both
            // coefficients match exactly; the double comparisons use ==, so values computed by
            // different paths may differ in the last bits.
            if (base.IsEqual(cmntCompare) &&
            this.m_rcParent == cmntCompare.ParentRect &&
            this.m_xCoef == cmntCompare.XCoefficient &&
            this.m_yCoef == cmntCompare.YCoefficient)
            {
                return true;
            }

            return false;


        }

        #endregion

        #region Properties

        /// <summary>
        /// Reports the format number this class carries; the readers below accept anything from 701
        /// upward.
        /// </summary>
        public int Version
        {
            get
            {
                return m_version;
            }
        }


        public RectangleF ParentRect
        {
            get
            {
                return m_rcParent;
            }
            set
            {
                // Keeps the coefficients and moves the text: the location is recomputed so the
                // comment stays at the same relative spot on the new rectangle.
                m_rcParent = value;
                //recalculate location
                Location = Auxi_Geometry.LocationByCoefficients(m_rcParent, m_xCoef, m_yCoef);
            }
        }

        public void SetParentRect(RectangleF rcNew)
        {
            // Opposite of the ParentRect setter: the text stays where it is and the coefficients
            // are recomputed against the new rectangle.
            m_rcParent = rcNew;
            //recalculate coefficients
            Auxi_Geometry.CoefficientsByLocation(m_rcParent, Location, out m_xCoef, out m_yCoef);
        }

        public double XCoefficient
        {
            get
            {
                return m_xCoef;
            }
        }

        public double YCoefficient
        {
            get
            {
                return m_yCoef;
            }
        }

        #endregion

        #region Operations

        //mirror generally the comment
        public void Mirror()
        {
            // Acts only when the parent is degenerate (zero width or zero height); for a normal
            // rectangle nothing changes. The zero-width check wins if both sides are zero, and
            // then only the x coefficient is negated.
            if (m_rcParent.Width == 0)
            {
                Angle = -Angle;
                m_xCoef = -m_xCoef;
                Location = Auxi_Geometry.LocationByCoefficients(m_rcParent, m_xCoef, m_yCoef);
            }
            else if (m_rcParent.Height == 0)
            {
                Angle = -Angle;
                m_yCoef = -m_yCoef;
                Location = Auxi_Geometry.LocationByCoefficients(m_rcParent, m_xCoef, m_yCoef);
            }
        }

        //mirror horizontally
        public void Mirror_Hor()
        {
            // Example for the x mapping: 0.25 becomes 0.75, 0 becomes 1, 1 becomes 0, -0.5 becomes
            // 1.5, while values at or below -1 or above 1 are just negated (1.5 becomes -1.5, -1
            // becomes 1).
            if (m_xCoef <= -1 || m_xCoef > 1)
            {
                m_xCoef = -m_xCoef;
            }
            else if (m_xCoef < 0)
            {
                m_xCoef = -m_xCoef + 1;
            }
            else
            {
                m_xCoef = 1 - m_xCoef;
            }
            
            // The angle is negated as well, and the location is recomputed last so it uses the
            // updated coefficient.
            Angle = -Angle;
            
            Location = Auxi_Geometry.LocationByCoefficients(m_rcParent, m_xCoef, m_yCoef);
        }

        //mirror vertically
        public void Mirror_Ver()
        {
            // Same mapping as Mirror_Hor applied to the y coefficient: 0.25 becomes 0.75, -0.5
            // becomes 1.5, 2 becomes -2.
            if (m_yCoef <= -1 || m_yCoef > 1)
            {
                m_yCoef = -m_yCoef;
            }
            else if (m_yCoef < 0)
            {
                m_yCoef = -m_yCoef + 1;
            }
            else
            {
                m_yCoef = 1 - m_yCoef;
            }
            
            Angle = -Angle;
            
            Location = Auxi_Geometry.LocationByCoefficients(m_rcParent, m_xCoef, m_yCoef);
        }


        public void CoefficientsAfterRotation(Rotation rotation, out double xcoefAfter, out double ycoefAfter)
        {
            // Out parameters must be assigned on every path; a rotation value outside the two
            // cases below leaves both results at 0.
            xcoefAfter = ycoefAfter = 0;

            switch (rotation)
            {
                // Only computes the new pair; the comment itself is not moved until the caller
                // passes the results to NewLocationByCoefficients.
                case Rotation.Clockwise:
                    ycoefAfter = m_xCoef;
                    
                    // Example: x = 0.7, y = 0.2 gives x' = 0.8 and y' = 0.7; with y = 1.5 it gives
                    // x' = -1.5.
                    if (m_yCoef < 0 || m_yCoef > 1)
                    {
                        xcoefAfter = -m_yCoef;
                    }
                    else if (m_yCoef <= 1)
                    {
                        xcoefAfter = 1 - m_yCoef;
                    }
                    break;

                case Rotation.Counterclock:
                    // Mirror of the clockwise case: x = 0.3, y = 0.6 gives x' = 0.6 and y' = 0.7;
                    // with x = -0.4 it gives y' = 0.4.
                    xcoefAfter = m_yCoef;

                    if (m_xCoef < 0 || m_xCoef > 1)
                    {
                        ycoefAfter = -m_xCoef;
                    }
                    else if (m_xCoef <= 1)
                    {
                        ycoefAfter = 1 - m_xCoef;
                    }
                    break;
            }
        }

        /// <summary>
        /// Replaces both coefficients before recomputing the location, so the text jumps to the new
        /// relative spot on the unchanged parent rectangle.
        /// </summary>
        public void NewLocationByCoefficients(double xcoefNew, double ycoefNew)
        {
            m_xCoef = xcoefNew;
            m_yCoef = ycoefNew;

            Location = Auxi_Geometry.LocationByCoefficients(m_rcParent, m_xCoef, m_yCoef);
        }

        public void Draw(Graphics grfx)
        {
            // Drawing needs both flags; VisibleAsMember lets a containing group hide the comment
            // without touching its own Visible setting.
            if (Visible && VisibleAsMember)
            {
                base.Draw(grfx);
            }
        }

        public override void Move(int dx, int dy)
        {
            // After the base shifts the text, the coefficients are recomputed so later ParentRect
            // changes keep the dragged offset instead of snapping back.
            base.Move (dx, dy);

            //recalculate coefficients
            Auxi_Geometry.CoefficientsByLocation(m_rcParent, Location, out m_xCoef, out m_yCoef);
        }

        #endregion

        #region Registry

        public static CommentToRect FromRegistry(Form frm, RectangleF rc, Microsoft.Win32.RegistryKey regkey, string name)
        {
            try
            {
                // A value of another type makes the cast throw, which the catch below turns into
                // null, as it does for any conversion failure.
                string[] strArr = (string[])regkey.GetValue(name);

                // The array must hold exactly 23 strings and a stored version of at least 701;
                // otherwise null is returned without building anything.
                if (frm != null &&
                strArr != null &&
                strArr.Length == 23 && //registry key length 23
                Convert.ToInt32(strArr[0]) >= 701 //version required is at least 701
                )
                {
                    // Only the stored location is used; the coefficients are derived from it
                    // against rc, so restoring onto a different rectangle keeps the absolute
                    // point.
                    CommentToRect cmntNew = new CommentToRect(frm, rc, Auxi_Convert.ToPointF(strArr, 1), //location
                    strArr[3], //text
                    Auxi_Convert.ToFont(strArr, 4), //font
                    Convert.ToDouble(strArr[7]), //the angle
                    Auxi_Convert.ToColor(strArr, 8) //fore color
                    );

                    //parameters
                    if (cmntNew != null)
                    {
                        // The remaining settings come from fixed positions: back colour from 12,
                        // flags from 16 and 19 to 22, ParentID from 18.
                        cmntNew.BackColor = Auxi_Convert.ToColor(strArr, 12);
                        cmntNew.Rotatable = Convert.ToBoolean(strArr[16]);

                        cmntNew.ParentID = Convert.ToInt64(strArr[18]);

                        cmntNew.Movable = Convert.ToBoolean(strArr[19]);
                        cmntNew.Visible = Convert.ToBoolean(strArr[20]);
                        cmntNew.VisibleAsMember = Convert.ToBoolean(strArr[21]);
                        cmntNew.TransparentForMover = Convert.ToBoolean(strArr[22]);
                    }

                    return cmntNew;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region File I/O

        public static CommentToRect FromFile(Form frm, RectangleF rc, System.IO.BinaryReader br, 
            bool bRestoreID)
        {
            try
            {
                // The version is read first; when it is below 701 or frm is null, null is returned
                // after only this value has been consumed from the stream.
                int readVersion = br.ReadInt32();

                if (frm != null && 
                    readVersion >= 701
                    )
                {
                    // Fields are read in a fixed order (location, text, font, angle, fore colour,
                    // then the parameters below), which must match whatever writer produced the
                    // stream.
                    CommentToRect cmntNew = new CommentToRect(frm, rc, Auxi_IO.Read_PointF(br), //location
                        br.ReadString(), //text
                        Auxi_IO.Read_Font(br), //font
                        br.ReadDouble(), //the angle
                        Auxi_IO.Read_Color(br) //fore color
                        );

                    //parameters
                    Color clrBack = Auxi_IO.Read_Color(br);
                    bool bRotatable = br.ReadBoolean();
                    // The ID is always read, even when it is not restored, so the following fields
                    // stay aligned in the stream.
                    long id = br.ReadInt64();
                    long parentid = br.ReadInt64();
                    bool bMovable = br.ReadBoolean();
                    bool bVisible = br.ReadBoolean();
                    bool bGM = br.ReadBoolean();
                    bool bTrans = br.ReadBoolean();

                    if (cmntNew != null)
                    {
                        cmntNew.BackColor = clrBack;
                        cmntNew.Rotatable = bRotatable;
                        
                        // Without bRestoreID the new object keeps whatever ID the constructor gave
                        // it, while ParentID is always taken from the stream.
                        if (bRestoreID) cmntNew.ID = id;
                        cmntNew.ParentID = parentid;

                        cmntNew.Movable = bMovable;
                        cmntNew.Visible = bVisible;
                        cmntNew.VisibleAsMember = bGM;
                        cmntNew.TransparentForMover = bTrans;
                    }

                    return cmntNew;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                // Any read or conversion error returns null, leaving the stream at whatever
                // position the failure occurred.
                return null;
            }
        }

        public static CommentToRect FromFile(Form form, RectangleF rc, System.IO.BinaryReader br)
        {
            // Defaults to not restoring the stored ID.
            return FromFile(form, rc, br, false);
        }

        #endregion
    }
}

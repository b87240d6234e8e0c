/*
 * Keeps a text comment tied to a circle, so its anchor follows the circle's centre, radius and
 * rotation. The link is stored as an angle from the centre plus a coefficient along that radius.
 * Setting the centre, the radius, the angle or the coefficient recomputes the anchor from the
 * stored values, while a drag or a basis change recomputes the angle and coefficient from the
 * anchor. For rotation in step with a parent, Parent_StartRotation must be called before
 * Angle_Parent is set. The comment can be saved to and loaded from the registry, as one 29-string
 * value, or a binary stream, as a fixed field order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    public class Comment_toCircle_Uni : Comment_Uni
    {
        #region -----=== член-данные и собст-ва (приватные) ===-----
        /// <summary>
        /// The registry value name is this prefix plus the caller's strAdd, so several comments can
        /// share one key under different suffixes.
        /// </summary>
        const string nameMain = "Comment_toCircle_Uni_";    // чтобы под разными именами запоминать разные комментарии

        // координаты круга, по отношению к которому комментарий перемещается
        private PointF m_ptParent;
        /// <summary>
        /// Stored as an absolute value by the constructor and NewCircleSizes.
        /// </summary>
        private float m_radiusParent;
        // углы точки привязки по отношению к центру круга
        private double m_angleFromParent;

        // доля (коэффициент) пути от центра к точке привязки, от точки размещения - до границы круга
        private double m_coef;

        // режим синхронности поворота комментария с родительским объектом
        private bool bSynchroRotation_withParent;

        /// <summary>
        /// Difference between the parent's angle and this comment's angle when a parent rotation
        /// starts. It is set only by Parent_StartRotation and read by the Angle_Parent setter.
        /// </summary>
        private double compensationFromParent;
        #endregion

        private int m_version = 823;

        /// <summary>
        /// The base is given the anchor already computed from the centre, radius, angle and
        /// coefficient. The angle and coefficient are then recomputed from the AnchorPoint the base
        /// actually holds, so the stored link matches that point.
        /// </summary>
        public Comment_toCircle_Uni(Form frm, Mover mvr, PointF ptC_circle, float rad_circle, double angleToAnchor_Degree, double coef,
                            TextBasis basis_txt, string txt, Font fnt, double angleDegree, Color clr, RectangleF rc_limit)
                : base(frm, mvr, Auxi_Geometry.PointByCircleCoefficient(ptC_circle, rad_circle, Auxi_Convert.DegreeToRadian(angleToAnchor_Degree), coef),
                                basis_txt, txt, fnt, angleDegree, clr, rc_limit)
        {
            m_ptParent = ptC_circle;
            m_radiusParent = Math.Abs(rad_circle);
            m_angleFromParent = Auxi_Geometry.Angle(m_ptParent, this.AnchorPoint);
            m_coef = Auxi_Geometry.CircleCoefficientForPoint(m_ptParent, m_radiusParent, this.AnchorPoint);
        }
        /// <summary>
        /// Turns an absolute anchor into angle and coefficient form. The angle is passed in degrees
        /// because the chained constructor converts it back to radians.
        /// </summary>
        public Comment_toCircle_Uni(Form frm, Mover mvr, PointF ptC_circle, float rad_circle, PointF ptAnch,
                        TextBasis basis_txt, string txt, Font fnt, double angleDegree, Color clr, RectangleF rc_limit)
                : this(frm, mvr, ptC_circle, rad_circle, Auxi_Convert.RadianToDegree( Auxi_Geometry.Angle(ptC_circle, ptAnch) ),
                        Auxi_Geometry.CircleCoefficientForPoint(ptC_circle, rad_circle, ptAnch), basis_txt, txt, fnt, angleDegree, clr, rc_limit) { }
        public Comment_toCircle_Uni(Form frm, Mover mvr, PointF ptC_circle, float rad_circle, double angleToAnchor_Degree, double coef,
                    TextBasis basis_txt, string txt, Font fnt, double angle_Degree, Color clr)
                : this(frm, mvr, ptC_circle, rad_circle, angleToAnchor_Degree, coef, basis_txt, txt, fnt, angle_Degree, clr, RectangleF.Empty) { }
        public Comment_toCircle_Uni(Form frm, Mover mvr, PointF ptC_circle, float rad_circle, PointF ptAnch,
                    TextBasis basis_txt, string txt, Font fnt, double angle_Degree, Color clr)
                        : this(frm, mvr, ptC_circle, rad_circle, ptAnch, basis_txt, txt, fnt, angle_Degree, clr, RectangleF.Empty) { }

        /// <summary>
        /// Builds the copy from the current absolute anchor, then copies the flags, ParentID and
        /// alignment that the constructor does not take. BasisChangeable and ID are not copied.
        /// </summary>
        public Comment_toCircle_Uni Copy(Form frm, Mover mvr)
        {
            Comment_toCircle_Uni cmt_new = new Comment_toCircle_Uni(frm, mvr, m_ptParent, m_radiusParent, AnchorPoint,
                                                TextBasis, Text, Font, Angle_Degree, Color, AreaOfLimit);
            cmt_new.ParentID = this.ParentID;
            cmt_new.Alignment = Alignment;
            cmt_new.Rotatable = Rotatable;
            cmt_new.Movable = Movable;
            cmt_new.Visible = Visible;
            cmt_new.VisibleAsMember = VisibleAsMember;
            cmt_new.TransparentForMover = TransparentForMover;
            return cmt_new;
        }
        // свойства для центра круга, к которому привязан Comment, его радиуса, точки, к которой привязан триггер (вдоль проведенного к ней от центра радиуса)
        public PointF CircleCenter 
        {
            get { return m_ptParent; }
            set
            {
                m_ptParent = value; 
                // Moving the centre keeps the angle and coefficient, so the comment moves by the
                // same offset as the circle.
                AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptParent, m_radiusParent, m_angleFromParent, m_coef);
            }
        }
        public float CircleRadius 
        {
            get { return m_radiusParent; }
            set
            {
                // Zero or negative values are ignored. A positive value below
                // Circle_Uni.MinimumRadius is raised to that minimum, and the anchor is recomputed
                // along the same angle and coefficient.
                if (value > 0)
                {
                    m_radiusParent = Math.Max(value, Circle_Uni.MinimumRadius);
                    AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptParent, m_radiusParent, m_angleFromParent, m_coef);
                }
            }
        }
        public double AngleToComment
        {
            get { return m_angleFromParent; }
            set
            {
                // The angle is normalized by Auxi_Common.LimitedRadian before the anchor is
                // placed.
                m_angleFromParent = Auxi_Common.LimitedRadian(value);
                AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptParent, m_radiusParent, m_angleFromParent, m_coef);
            }
        }
        public double Coefficient
        {
            get { return m_coef; }
            set
            {
                // Negative coefficients are ignored and leave the anchor unchanged.
                if (value >= 0)
                {
                    m_coef = value;
                    AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptParent, m_radiusParent, m_angleFromParent, m_coef);
                }
            }
        }
        /// <summary>
        /// Sets centre and radius together with a single anchor update. The radius goes through
        /// Math.Abs only, without the minimum used by CircleRadius.
        /// </summary>
        public void NewCircleSizes(PointF ptC, float fR) {
            m_ptParent = ptC;
            m_radiusParent = Math.Abs(fR);
            AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptParent, m_radiusParent, m_angleFromParent, m_coef);
        }
        /// <summary>
        /// Changing the basis may move the anchor, so the angle and coefficient are recomputed from
        /// it. This hides the base property, so a set through a Comment_Uni reference skips that
        /// step.
        /// </summary>
        new public TextBasis TextBasis
        {
            get { return base.TextBasis; }
            set
            {
                base.TextBasis = value;
                m_angleFromParent = Auxi_Geometry.Angle(m_ptParent, this.AnchorPoint);
                m_coef = Auxi_Geometry.CircleCoefficientForPoint(m_ptParent, m_radiusParent, this.AnchorPoint);
            }
        }
        public bool SynchroRotation
        {
            get { return bSynchroRotation_withParent; }
            set { bSynchroRotation_withParent = value; }
        }
        /// <summary>
        /// Records the offset between the parent and this comment. For example, circle angle 1.0
        /// with comment angle 0.4 stores 0.6.
        /// </summary>
        public void Parent_StartRotation(double angleCircle)
        {   compensationFromParent = angleCircle - m_angleFromParent;        }

        public double Angle_Parent              // такой комментарий - приемник движения
        {
            set
            {
                // Continuing the example, a parent angle of 1.5 gives AngleToComment 0.9, so the
                // comment turns by the same 0.5 as the parent. Nothing happens unless
                // SynchroRotation is on.
                if (bSynchroRotation_withParent)
                    AngleToComment = value - compensationFromParent;
            }
        }
        /// <summary>
        /// After the base moves the anchor, the user's new placement becomes the stored angle and
        /// coefficient, so later circle changes keep it.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            base.Move(dx, dy);
            m_angleFromParent = Auxi_Geometry.Angle(m_ptParent, AnchorPoint);
            m_coef = Auxi_Geometry.CircleCoefficientForPoint(m_ptParent, m_radiusParent, AnchorPoint);
        }

        #region ---===  записать/прочитать из файла-реестра ===---
        public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string strAdd)
        {
            try
            {
                // Writes 29 strings: 0 version, 1–2 centre, 3 radius, 4–5 anchor, 6 basis, 7 text,
                // 8–10 font, 11 angle, 12–15 ARGB colour, 16–19 limit area, 20 ID, 21 ParentID, 22
                // alignment, 23–28 flags. FromRegistry reads them by these indices. Any exception
                // is swallowed, so the caller gets no signal of failure.
                regkey.SetValue((nameMain + strAdd), new string[]
                    {
                        m_version.ToString(),
                        m_ptParent.X.ToString(), m_ptParent.Y.ToString(),
                        m_radiusParent.ToString(),
                        AnchorPoint.X.ToString(), AnchorPoint.Y.ToString(),
                        ((int)TextBasis).ToString(), Text.ToString(),
                        Font.Name.ToString(), Font.SizeInPoints.ToString(), ((int)Font.Style).ToString(),
                        Angle_Degree.ToString(), Color.A.ToString(), Color.R.ToString(), Color.G.ToString(), Color.B.ToString(),
                        AreaOfLimit.Left.ToString(), AreaOfLimit.Top.ToString(), AreaOfLimit.Width.ToString(), AreaOfLimit.Height.ToString(),
                        ID.ToString(),
                        ParentID.ToString(),
                        ((int)Alignment).ToString(),
                        Rotatable.ToString(), BasisChangeable.ToString(), Movable.ToString(), Visible.ToString(),
                                VisibleAsMember.ToString(), TransparentForMover.ToString()
                    }, Microsoft.Win32.RegistryValueKind.MultiString);
            }
            catch { }
        }
        public static Comment_toCircle_Uni FromRegistry(Form frm, Mover mvr, Microsoft.Win32.RegistryKey regkey, string strAdd)
        {
            try
            {
                string[] s = (string[])regkey.GetValue(nameMain + strAdd);
                // Only a value of exactly 29 strings whose version is 823 is accepted. Otherwise,
                // or on any parse exception, the result is null.
                if (frm != null && mvr != null && s != null && s.Length == 29 && Convert.ToInt32(s[0]) == 823)
                {
                    Comment_toCircle_Uni cWW = null;
                    cWW = new Comment_toCircle_Uni(frm, mvr,
                                Auxi_Convert.ToPointF(s, 1), Convert.ToSingle(s[3]), Auxi_Convert.ToPointF(s, 4), (TextBasis)Convert.ToInt32(s[6]),
                                s[7], Auxi_Convert.ToFont(s, 8),
                                Convert.ToDouble(s[11]), Auxi_Convert.ToColor(s, 12), Auxi_Convert.ToRectangleF(s, 16));
                    if (cWW != null)
                    {
                        // The registry path restores the saved ID, unlike FromFile.
                        cWW.ID = Convert.ToInt64(s[20]);
                        cWW.ParentID = Convert.ToInt64(s[21]);
                        cWW.Alignment = (StringAlignment)Convert.ToInt32(s[22]);
                        cWW.Rotatable = Convert.ToBoolean(s[23]);
                        cWW.BasisChangeable = Convert.ToBoolean(s[24]);
                        cWW.Movable = Convert.ToBoolean(s[25]);
                        cWW.Visible = Convert.ToBoolean(s[26]);
                        cWW.VisibleAsMember = Convert.ToBoolean(s[27]);
                        cWW.TransparentForMover = Convert.ToBoolean(s[28]);
                    }
                    return cWW;
                }
                return null;
            }
            catch { return null;  }
        }

        public void IntoFile(System.IO.BinaryWriter bw)
        {
            try
            {
                // The field order here must match FromFile's reads exactly. Each value is read
                // back in sequence with nothing to mark where one field ends.
                bw.Write(m_version);
                Auxi_IO.Write_PointF(bw, CircleCenter);
                bw.Write(CircleRadius);
                Auxi_IO.Write_PointF(bw, AnchorPoint);
                bw.Write((int)TextBasis);
                bw.Write(Text);
                Auxi_IO.Write_Font(bw, Font);
                bw.Write(Angle_Degree);
                Auxi_IO.Write_Color(bw, Color);
                Auxi_IO.Write_RectangleF(bw, AreaOfLimit);
                bw.Write(ID);
                bw.Write(ParentID);
                bw.Write((int)Alignment);
                bw.Write(Rotatable);
                bw.Write(BasisChangeable);
                bw.Write(Movable);
                bw.Write(Visible);
                bw.Write(VisibleAsMember);
                bw.Write(TransparentForMover);
            }
            catch { }
        }
        public static Comment_toCircle_Uni FromFile(Form frm, Mover mvr, System.IO.BinaryReader br)
        {
            try
            {
                int nver = br.ReadInt32();
                // The version is read before the form and mover are checked, so on a null form or
                // mover the stream has already advanced past it.
                if (frm != null && mvr != null && nver == 823)
                {
                    Comment_toCircle_Uni cWW = null;
                    cWW = new Comment_toCircle_Uni(frm, mvr,
                                Auxi_IO.Read_PointF(br), br.ReadSingle(), Auxi_IO.Read_PointF(br), (TextBasis)br.ReadInt32(),
                                br.ReadString(), Auxi_IO.Read_Font(br),
                                br.ReadDouble(), Auxi_IO.Read_Color(br), Auxi_IO.Read_RectangleF(br));
                    if (cWW != null)
                    {
                        // The stored ID is read only to keep the stream in step and is not
                        // assigned, so the new comment keeps the ID the constructor gave it.
                        br.ReadInt64();
                        cWW.ParentID = br.ReadInt64();
                        cWW.Alignment = (StringAlignment)br.ReadInt32();
                        cWW.Rotatable = br.ReadBoolean();
                        cWW.BasisChangeable = br.ReadBoolean();
                        cWW.Movable = br.ReadBoolean();
                        cWW.Visible = br.ReadBoolean();
                        cWW.VisibleAsMember = br.ReadBoolean();
                        cWW.TransparentForMover = br.ReadBoolean();
                    }
                    return cWW;
                }
                return null;
            }
            catch { return null; }
        }
        #endregion
    }
}

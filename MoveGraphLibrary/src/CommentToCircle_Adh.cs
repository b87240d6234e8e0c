/*
 * Attaches a rotatable text comment to a circle, storing its anchor as an angle from the circle's
 * center plus a position coefficient so the comment can follow the circle. The constructors set up
 * the base comment, then derive that angle and coefficient from the anchor the base ends up
 * holding. Changing the circle's center or radius, the angle or the coefficient recomputes
 * AnchorPoint from the four stored values, while Move goes the other way and re-derives angle and
 * coefficient from the dragged anchor. Registry and binary persistence write the same fields in
 * the same order, led by the version number that readers check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Comment whose position is tied to a circle through m_ptCenter_Circle, m_fRadius_Circle,
    /// m_angleToAnchor and m_coefToAnchor, which must stay consistent with the base AnchorPoint.
    /// </summary>
    public class CommentToCircle_Adh : Comment_Adh
    {
        #region [Variables]

        /// <summary>
        /// Prefix of the registry value name; IntoRegistry and FromRegistry append strAdd to it, so
        /// both calls need the same strAdd.
        /// </summary>
        private const string nameMain = "CommentToCircle_Adh_";

        private PointF m_ptCenter_Circle;
        /// <summary>
        /// Kept non-negative: every assignment goes through Math.Abs.
        /// </summary>
        private float m_fRadius_Circle;

        /// <summary>
        /// In radians, because the constructor converts its degree argument with DegreeToRadian and
        /// the AngleToComment setter normalizes with LimitedRadian.
        /// </summary>
        private double m_angleToAnchor;
        /// <summary>
        /// Non-negative position along the ray from the center; see CoefficientUpdate for how it is
        /// derived from a distance.
        /// </summary>
        private double m_coefToAnchor;

        /// <summary>
        /// Written first in both formats; FromRegistry and FromFile compare against the literal
        /// 823, so changing this value makes them reject newly saved data unless they change too.
        /// </summary>
        private int m_version = 823;

        #endregion

        #region [Construction & Destruction]

        /// <summary>
        /// Builds the anchor from angle and coefficient before the base constructor runs, then
        /// stores the angle and coefficient measured from the resulting AnchorPoint.
        /// </summary>
        public CommentToCircle_Adh(Form frm, Mover mvr, PointF ptC_circle, float rad_circle, double angleToAnchor_Degree,
                                   double coef, TextBasis basis_txt,
                                   string txt, Font fnt, double angle_Degree, Color clr)
            : base(frm, mvr, Auxi_Geometry.PointByCircleCoefficient(ptC_circle, rad_circle, Auxi_Convert.DegreeToRadian(angleToAnchor_Degree), coef),
                   basis_txt, txt, fnt, angle_Degree, clr)
        {
            m_ptCenter_Circle = ptC_circle;
            m_fRadius_Circle = Math.Abs(rad_circle);

            // Read back after the base constructor so the stored angle and coefficient describe
            // the position the base actually holds.
            PointF ptAnchor = AnchorPoint;
            m_angleToAnchor = Auxi_Geometry.Angle(m_ptCenter_Circle, ptAnchor);
            m_coefToAnchor = Auxi_Geometry.CircleCoefficientForPoint(m_ptCenter_Circle, m_fRadius_Circle, ptAnchor);
        }

        /// <summary>
        /// Takes an explicit anchor point; Copy, FromRegistry and FromFile use this form.
        /// </summary>
        public CommentToCircle_Adh(Form frm, Mover mvr, PointF ptC_circle, float rad_circle, PointF ptAnch, TextBasis basis_txt,
                                   string txt, Font fnt, double angle_Degree, Color clr)
            : base(frm, mvr, ptAnch, basis_txt, txt, fnt, angle_Degree, clr)
        {
            m_ptCenter_Circle = ptC_circle;
            m_fRadius_Circle = Math.Abs(rad_circle);

            PointF ptAnchor = AnchorPoint;
            m_angleToAnchor = Auxi_Geometry.Angle(m_ptCenter_Circle, ptAnchor);
            m_coefToAnchor = Auxi_Geometry.CircleCoefficientForPoint(m_ptCenter_Circle, m_fRadius_Circle, ptAnchor);
        }

        /// <summary>
        /// The copy gets a new anchor-derived angle and coefficient, and ParentID is carried over,
        /// but ID is not copied.
        /// </summary>
        public CommentToCircle_Adh Copy(Form frm, Mover mvr)
        {
            CommentToCircle_Adh cca = new CommentToCircle_Adh(frm, mvr, m_ptCenter_Circle, m_fRadius_Circle,
                                                              AnchorPoint, TextBasis, Text, Font, Angle_Degree, Color);
            cca.ParentID = ParentID;

            return cca;
        }

        #endregion

        #region [Properties]

        public float CircleRadius
        {
            get { return m_fRadius_Circle; }
            set
            {
                // Zero or negative values are ignored; otherwise the anchor moves so the comment
                // keeps its angle and coefficient relative to the resized circle.
                if (value > 0)
                {
                    m_fRadius_Circle = Math.Abs(value);
                    AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptCenter_Circle, m_fRadius_Circle, m_angleToAnchor, m_coefToAnchor);
                }
            }
        }

        public PointF CircleCenter
        {
            get { return m_ptCenter_Circle; }
            set
            {
                // Moving the center drags the comment along with the same angle and coefficient.
                m_ptCenter_Circle = value;
                AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptCenter_Circle, m_fRadius_Circle, m_angleToAnchor, m_coefToAnchor);
            }
        }

        public double AngleToComment
        {
            get { return m_angleToAnchor; }
            set
            {
                // The angle is normalized before use, so the getter can return a different number
                // than was set.
                m_angleToAnchor = Auxi_Common.LimitedRadian(value);
                AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptCenter_Circle, m_fRadius_Circle, m_angleToAnchor, m_coefToAnchor);
            }
        }

        public double PositionCoefficient
        {
            get { return m_coefToAnchor; }
            set
            {
                // Negative values are ignored and leave the comment where it is.
                if (value >= 0)
                {
                    m_coefToAnchor = value;
                    AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptCenter_Circle, m_fRadius_Circle, m_angleToAnchor, m_coefToAnchor);
                }
            }
        }

        /// <summary>
        /// Inside or on the circle the coefficient is a fraction of the radius; outside it is the
        /// distance beyond the rim, but at least 1. With radius 50: distance 30 gives 0.6, distance
        /// 80 gives 30, distance 50.5 gives 1.
        /// </summary>
        public void CoefficientUpdate()
        {
            double dist = Auxi_Geometry.Distance(m_ptCenter_Circle, AnchorPoint);
            if (dist <= m_fRadius_Circle)
            {
                m_coefToAnchor = dist / m_fRadius_Circle;
            }
            else
            {
                m_coefToAnchor = Math.Max(1.0, dist - m_fRadius_Circle);
            }
        }

        /// <summary>
        /// Sets center and radius together with a single anchor recalculation; unlike the
        /// CircleRadius setter it accepts zero and turns a negative radius positive.
        /// </summary>
        public void NewCircleSizes(PointF ptC, float fR)
        {
            m_ptCenter_Circle = ptC;
            m_fRadius_Circle = Math.Abs(fR);
            AnchorPoint = Auxi_Geometry.PointByCircleCoefficient(m_ptCenter_Circle, m_fRadius_Circle, m_angleToAnchor, m_coefToAnchor);
        }

        #endregion

        #region [Public override methods]

        public override void Move(int dx, int dy)
        {
            // The base moves the anchor first; the coefficient and angle are then re-measured from
            // the new AnchorPoint so later circle changes keep the dragged position.
            base.Move(dx, dy);
            CoefficientUpdate();
            m_angleToAnchor = Auxi_Geometry.Angle(m_ptCenter_Circle, AnchorPoint);
        }

        #endregion

        #region [Registry operations]

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                // Array layout: 0 version, 1-2 center, 3 radius, 4-5 anchor, 6 text basis, 7 text,
                // 8-10 font name, size and style, 11 angle, 12-15 color A, R, G, B, 16 ID, 17
                // ParentID, 18 alignment, 19-23 the five flags, 24 entries in all.
                regkey.SetValue(nameMain + strAdd, new string[] { m_version.ToString(), 
                                                                  m_ptCenter_Circle.X.ToString(), m_ptCenter_Circle.Y.ToString(), m_fRadius_Circle.ToString(),
                                                                  AnchorPoint.X.ToString(), AnchorPoint.Y.ToString(), 
                                                                  ((int)TextBasis).ToString(), Text.ToString(), 
                                                                  Font.Name.ToString(), Font.SizeInPoints.ToString(), ((int)Font.Style).ToString(), 
                                                                  Angle_Degree.ToString(), Color.A.ToString(), Color.R.ToString(), Color.G.ToString(), Color.B.ToString(),
                                                                  ID.ToString(),
                                                                  ParentID.ToString(),
                                                                  ((int)Alignment).ToString(),
                                                                  Rotatable.ToString(),
                                                                  Movable.ToString(),
                                                                  Visible.ToString(),
                                                                  VisibleAsMember.ToString(),
                                                                  TransparentForMover.ToString()
                                                       }, RegistryValueKind.MultiString);
            }
            catch { //в случае ошибки ничего не возвращаем
            }
        }

        public static CommentToCircle_Adh FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            try
            {
                // Returns null rather than throwing when the value is absent or not a string
                // array, since the cast failure is caught below.
                string[] str = (string[])regkey.GetValue(nameMain + strAdd);
                // Requires a form, a mover, exactly 24 entries and version 823; anything else
                // yields null.
                if ((frm != null) && (mvr != null) && (str != null) && (str.Length == 24) && (Convert.ToInt32(str[0]) == 823))
                {
                    CommentToCircle_Adh ccc = new CommentToCircle_Adh(frm, mvr,
                                                       Auxi_Convert.ToPointF(str, 1), Convert.ToSingle(str[3]), Auxi_Convert.ToPointF(str, 4), (TextBasis)Convert.ToInt32(str[6]), str[7],
                                                       Auxi_Convert.ToFont(str, 8), Convert.ToDouble(str[11]),
                                                       Auxi_Convert.ToColor(str, 12));
                    if (ccc != null)
                    {
                        // ID is restored from the registry here, whereas FromFile discards the
                        // stored ID.
                        ccc.ID = Convert.ToInt64(str[16]);
                        ccc.ParentID = Convert.ToInt64(str[17]);
                        ccc.Alignment = (StringAlignment)Convert.ToInt32(str[18]);
                        ccc.Rotatable = Convert.ToBoolean(str[19]);
                        ccc.Movable = Convert.ToBoolean(str[20]);
                        ccc.Visible = Convert.ToBoolean(str[21]);
                        ccc.VisibleAsMember = Convert.ToBoolean(str[22]);
                        ccc.TransparentForMover = Convert.ToBoolean(str[23]);
                    }
                    return ccc;
                }
                else return null;
            }
            catch
            {
                // Any parse or conversion failure in the strings yields null.
                return null;
            }
        }

        #endregion

        #region [File operations]

        /// <summary>
        /// Field order must match FromFile exactly, since the binary stream carries no field names.
        /// </summary>
        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                bw.Write(m_version);
                Auxi_IO.Write_PointF(bw, m_ptCenter_Circle);
                bw.Write(m_fRadius_Circle);

                Auxi_IO.Write_PointF(bw, AnchorPoint);

                bw.Write((int)TextBasis);
                bw.Write(Text);
                Auxi_IO.Write_Font(bw, Font);
                bw.Write(Angle_Degree);
                Auxi_IO.Write_Color(bw, Color);

                bw.Write(ID);
                bw.Write(ParentID);
                bw.Write((int)Alignment);
                bw.Write(Rotatable);
                bw.Write(Movable);
                bw.Write(Visible);
                bw.Write(VisibleAsMember);
                bw.Write(TransparentForMover);
            }
            catch
            {
                //в случае ошибки ничего не возвращаем
            }
        }

        public static CommentToCircle_Adh FromFile(Form frm, Mover mvr, BinaryReader br)
        {
            try
            {
                int ver = br.ReadInt32();
                // On a version mismatch only the four version bytes have been consumed, leaving
                // the stream in the middle of this record.
                if ((frm == null) || (mvr == null) || (ver != 823)) return null;

                // C# evaluates arguments left to right, so these reads happen in the order
                // IntoFile wrote center, radius, anchor, basis, text, font, angle and color.
                CommentToCircle_Adh cca = new CommentToCircle_Adh(frm, mvr,
                                                        Auxi_IO.Read_PointF(br), br.ReadSingle(),
                                                        Auxi_IO.Read_PointF(br), (TextBasis)br.ReadInt32(),
                                                        br.ReadString(),
                                                        Auxi_IO.Read_Font(br), br.ReadDouble(),
                                                        Auxi_IO.Read_Color(br));
                if (cca != null)
                {
                    // The stored ID is read only to keep the stream aligned; the object keeps
                    // whatever ID its construction gave it.
                    br.ReadInt64();  //идентификатор не сохраняем и не используем
                    cca.ParentID = br.ReadInt64();
                    cca.Alignment = (StringAlignment)br.ReadInt32();
                    cca.Rotatable = br.ReadBoolean();
                    cca.Movable = br.ReadBoolean();
                    cca.Visible = br.ReadBoolean();
                    cca.VisibleAsMember = br.ReadBoolean();
                    cca.TransparentForMover = br.ReadBoolean();
                }
                return cca;
            }
            catch
            {
                // Any read failure returns null, with the stream possibly advanced partway through
                // the record.
                return null;
            }
        }

        #endregion
    }
}

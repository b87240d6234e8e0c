using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A Comment_ToRectangle clipped to an area of limit: the comment of the _Uni controls (buttons,
    /// numerics, plotting areas, scales). Its owner passes every new rectangle through ParentRect,
    /// and the anchor follows by the coefficients.
    /// </summary>
    public class Comment_toRectangle_Uni : Comment_ToRectangle
    {
        const string nameMain = "Comment_toRectangle_Uni_";
        private int m_version = 823;

        public Comment_toRectangle_Uni(Form frm, Mover mvr, RectangleF rcParent, PointF ptAnch, TextBasis basis_txt,
                                        string txt, Font fnt, double ang_Deg, Color clr, RectangleF rc_limit)
            : base(frm, mvr, rcParent, ptAnch, basis_txt, txt, fnt, ang_Deg, clr)
        {
            AreaOfLimit = rc_limit;
        }
        /// <summary>
        /// The centre of the text (basis M) is placed by the coefficients on rcParent.
        /// </summary>
        public Comment_toRectangle_Uni(Form frm, Mover mvr, RectangleF rcParent, double xcoef, double ycoef,
                                        string txt, Font fnt, double ang_Deg, Color clr, RectangleF rc_limit)
            : this(frm, mvr, rcParent, Auxi_Geometry.LocationByCoefficients(rcParent, xcoef, ycoef), TextBasis.M,
                    txt, fnt, ang_Deg, clr, rc_limit)
        {
            LocationByCoefficients(xcoef, ycoef);   // keeps the given coefficients exactly
        }

        /// <summary>
        /// A copy of src tied to rcParent at the same coefficients; the ID is not copied.
        /// </summary>
        public static Comment_toRectangle_Uni Copy(Form frm, Mover mvr, RectangleF rcParent, Comment_toRectangle_Uni src)
        {
            Comment_toRectangle_Uni cmnt = new Comment_toRectangle_Uni(frm, mvr, src.ParentRect, src.AnchorPoint, src.TextBasis,
                                                    src.Text, src.Font, src.Angle_Degree, src.Color, src.AreaOfLimit);
            cmnt.ParentRect = rcParent;
            cmnt.CopyFlags(src);
            return cmnt;
        }
        private void CopyFlags(Comment_toRectangle_Uni src)
        {
            ParentID = src.ParentID;
            Alignment = src.Alignment;
            Rotatable = src.Rotatable;
            Movable = src.Movable;
            Visible = src.Visible;
            VisibleAsMember = src.VisibleAsMember;
            TransparentForMover = src.TransparentForMover;
        }

        /// <summary>
        /// Mirrors the anchor across the vertical axis of the parent rectangle and negates the angle.
        /// A coefficient c of either kind (fraction inside, 1 + offset right of it, -offset left of it)
        /// goes to 1 - c.
        /// </summary>
        public void Mirror_Hor()
        {
            Angle = -Angle;
            LocationByCoefficients(1 - XCoefficient, YCoefficient);
        }
        /// <summary>
        /// Mirrors the anchor across the horizontal axis of the parent rectangle and negates the angle.
        /// </summary>
        public void Mirror_Ver()
        {
            Angle = -Angle;
            LocationByCoefficients(XCoefficient, 1 - YCoefficient);
        }

        #region ---===  записать/прочитать из файла-реестра ===---
        /// <summary>
        /// The record holds the parent rectangle, so FromRegistry needs none.
        /// </summary>
        new public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string strAdd)
        {
            try
            {
                regkey.SetValue((nameMain + strAdd), new string[]
                    {
                        m_version.ToString(),
                        ParentRect.Left.ToString(), ParentRect.Top.ToString(), ParentRect.Width.ToString(), ParentRect.Height.ToString(),
                        AnchorPoint.X.ToString(), AnchorPoint.Y.ToString(),
                        ((int)TextBasis).ToString(), Text,
                        Font.Name, Font.SizeInPoints.ToString(), ((int)Font.Style).ToString(),
                        Angle_Degree.ToString(), Color.A.ToString(), Color.R.ToString(), Color.G.ToString(), Color.B.ToString(),
                        AreaOfLimit.Left.ToString(), AreaOfLimit.Top.ToString(), AreaOfLimit.Width.ToString(), AreaOfLimit.Height.ToString(),
                        ID.ToString(),
                        ParentID.ToString(),
                        ((int)Alignment).ToString(),
                        Rotatable.ToString(), Movable.ToString(), Visible.ToString(), VisibleAsMember.ToString(), TransparentForMover.ToString()
                    }, Microsoft.Win32.RegistryValueKind.MultiString);
            }
            catch { }
        }
        public static Comment_toRectangle_Uni FromRegistry(Form frm, Mover mvr, Microsoft.Win32.RegistryKey regkey, string strAdd)
        {
            try
            {
                string[] s = (string[])regkey.GetValue(nameMain + strAdd);
                // version (0), parent (1–4), anchor (5–6), basis (7), text (8), font (9–11), angle (12),
                // colour ARGB (13–16), limit area (17–20), ID (21), ParentID (22), alignment (23), flags (24–28)
                if (frm != null && mvr != null && s != null && s.Length == 29 && Convert.ToInt32(s[0]) == 823)
                {
                    Comment_toRectangle_Uni cmnt = new Comment_toRectangle_Uni(frm, mvr, Auxi_Convert.ToRectangleF(s, 1),
                                Auxi_Convert.ToPointF(s, 5), (TextBasis)Convert.ToInt32(s[7]), s[8], Auxi_Convert.ToFont(s, 9),
                                Convert.ToDouble(s[12]), Auxi_Convert.ToColor(s, 13), Auxi_Convert.ToRectangleF(s, 17));
                    cmnt.ID = Convert.ToInt64(s[21]);
                    cmnt.ParentID = Convert.ToInt64(s[22]);
                    cmnt.Alignment = (StringAlignment)Convert.ToInt32(s[23]);
                    cmnt.Rotatable = Convert.ToBoolean(s[24]);
                    cmnt.Movable = Convert.ToBoolean(s[25]);
                    cmnt.Visible = Convert.ToBoolean(s[26]);
                    cmnt.VisibleAsMember = Convert.ToBoolean(s[27]);
                    cmnt.TransparentForMover = Convert.ToBoolean(s[28]);
                    return cmnt;
                }
                return null;
            }
            catch { return null; }
        }

        new public void IntoFile(System.IO.BinaryWriter bw)
        {
            try
            {
                bw.Write(m_version);
                Auxi_IO.Write_RectangleF(bw, ParentRect);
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
                bw.Write(Movable);
                bw.Write(Visible);
                bw.Write(VisibleAsMember);
                bw.Write(TransparentForMover);
            }
            catch { }
        }
        /// <summary>
        /// Reads what IntoFile writes; the comment keeps the ID it got at construction.
        /// </summary>
        public static Comment_toRectangle_Uni FromFile(Form frm, Mover mvr, System.IO.BinaryReader br)
        {
            try
            {
                if (br.ReadInt32() == 823 && frm != null && mvr != null)
                {
                    Comment_toRectangle_Uni cmnt = new Comment_toRectangle_Uni(frm, mvr, Auxi_IO.Read_RectangleF(br),
                                Auxi_IO.Read_PointF(br), (TextBasis)br.ReadInt32(), br.ReadString(), Auxi_IO.Read_Font(br),
                                br.ReadDouble(), Auxi_IO.Read_Color(br), Auxi_IO.Read_RectangleF(br));
                    br.ReadInt64();     // the stored ID is skipped
                    cmnt.ParentID = br.ReadInt64();
                    cmnt.Alignment = (StringAlignment)br.ReadInt32();
                    cmnt.Rotatable = br.ReadBoolean();
                    cmnt.Movable = br.ReadBoolean();
                    cmnt.Visible = br.ReadBoolean();
                    cmnt.VisibleAsMember = br.ReadBoolean();
                    cmnt.TransparentForMover = br.ReadBoolean();
                    return cmnt;
                }
                return null;
            }
            catch { return null; }
        }
        #endregion
    }
}

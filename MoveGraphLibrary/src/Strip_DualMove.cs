/*
 * A strip shape built on Strip_Uni, created either from two end points or from a center, straight
 * length, radius and angle, with an optional limiting rectangle. Move shifts the strip itself when
 * it has no parent (ParentID <= 0). Otherwise it looks the parent up in Supervisor by ParentID and
 * hands the offset to that entry's Source. IntoRegistry stores the geometry, colors, border and
 * flags as 27 strings in a fixed order. FromRegistry reads that order back and rebuilds the strip
 * through the center-based constructor. Copy uses the same constructor and then copies the border
 * and interaction settings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;


namespace MoveGraphLibrary
{
    public class Strip_DualMove:Strip_Uni
    {
        /// <summary>
        /// Prefix of the registry value name; the caller's strAdd suffix lets several strips share
        /// one key under different names.
        /// </summary>
        private const string nameMain = "Strip_DualMove_";
        /// <summary>
        /// Written as the first stored string. FromRegistry compares that string with the literal
        /// 823, not with this field, so both must change together or saved values stop loading.
        /// </summary>
        private int m_version = 823;

        /// <summary>
        /// ２個１組のStrip。AとBの区間に一定間隔で左右に突き出した物があり２点で代表出来る
        /// </summary>
        /// <param name="frm">常駐先</param>
        /// <param name="mvr">管理人</param>
        /// <param name="ptA">始点</param>
        /// <param name="ptB">終点</param>
        /// <param name="rad">扇形Strip幅の半径</param>
        /// <param name="clr">扇の完全透明でない部分の色</param>
        public Strip_DualMove(Form frm, Mover mvr, PointF ptA, PointF ptB, float rad, Color clr, RectangleF rc_limit)
            : base(frm, mvr, ptA,ptB, rad, clr,rc_limit)
        {
        }
        /// <summary>
        /// Passes RectangleF.Empty as the limit area when the caller gives none.
        /// </summary>
        public Strip_DualMove(Form frm, Mover mvr, PointF ptA, PointF ptB, float rad, Color clr)
            : this(frm, mvr, ptA,ptB, rad, clr,RectangleF.Empty)
        {
        }
        /// <summary>
        /// ２個１組のStrip。AとBの区間に一定間隔で左右に突き出した物があり２点で代表出来る
        /// </summary>
        /// <param name="frm">常駐先</param>
        /// <param name="mvr">管理人</param>
        /// <param name="ptC">中央</param>
        /// <param name="lenStraight">直線部分の長さ（内部で半分にした長さを採用）</param>
        /// <param name="rad">扇形Strip幅の半径</param>
        /// <param name="angleDegree">角度が大きすぎるとギザギザ、100度以内が推奨</param>
        /// <param name="clr">扇の完全透明でない部分の色</param>
        public Strip_DualMove(Form frm, Mover mvr, PointF ptC, double lenStraight, float rad, double angleDegree, Color clr, RectangleF rc_limit)
            : base(frm, mvr, ptC,lenStraight, rad, angleDegree, clr,rc_limit)
        {
        }
        /// <summary>
        /// ２個１組のStrip。AとBの区間に一定間隔で左右に突き出した物があり２点で代表出来る
        /// </summary>
        /// <param name="frm">常駐先</param>
        /// <param name="mvr">管理人</param>
        /// <param name="ptC">中央</param>
        /// <param name="lenStraight">直線部分の長さ（内部で半分にした長さを採用）</param>
        /// <param name="rad">扇形Strip幅の半径</param>
        /// <param name="angleDegree">角度が大きすぎるとギザギザ、100度以内が推奨</param>
        /// <param name="clr">扇の完全透明でない部分の色</param>
        public Strip_DualMove(Form frm, Mover mvr, PointF ptC, double lenStraight, float rad, double angleDegree, Color clr)
            : this(frm, mvr, ptC, lenStraight, rad, angleDegree, clr,RectangleF.Empty)
        {
        }

        /// <summary>
        /// Builds the copy at the new center ptC with the same length, radius, angle, color and
        /// limit area, then copies the border and the resize, rotate, move and mover-transparency
        /// flags.
        /// </summary>
        public Strip_DualMove Copy(Form frm, Mover mvr, PointF ptC)
        {
            Strip_DualMove se = new Strip_DualMove(frm, mvr, ptC, StraightLength, Radius, Angle_Degree, Color, AreaOfLimit);
            se.Border_Color     = Border_Color;
            se.Border_DashStyle = Border_DashStyle;
            se.Border_Width     = Border_Width;
            se.ShowBorder       = ShowBorder;
            se.Resizable        = Resizable;
            se.Rotatable        = Rotatable;
            se.ShowSpecLines    = ShowSpecLines;
            se.Movable          = Movable;
            se.TransparentForMover= TransparentForMover;
            return se;
        }

        public override void Move(int dx, int dy)
        {
            // Free is true while ParentID is zero or negative, so a strip with no parent moves on
            // its own.
            if (Free)
            {
                base.Move(dx, dy);
            }
            else { 
                // Only a non-negative index is used; when no entry has this ParentID, nothing
                // moves at all.
                int idx = Supervisor.FoundByID(ParentID);// 候補のインデックス
                if (idx >= 0)
                {
                    // The offset goes to the parent's Source, and this strip's base Move is not
                    // called on this path.
                    Supervisor[idx].Source.Move(dx, dy);// 家主に移動願う
                }
            }
        }
        public PointF InfoPoint
        {
            get { return Center; }
        }
        public bool Free
        {
            get { return (ParentID <= 0); }
            // The setter ignores the assigned value: assigning either true or false sets ParentID
            // to 0 and makes the strip free.
            set { ParentID = 0; }
        }
        /// <summary>
        /// Layout: 0 version, 1–2 center, 3 straight length, 4 radius, 5 angle, 6–9 fill A,R,G,B,
        /// 10–13 limit left, top, width, height, 14–17 border A,R,G,B, 18 pen width, 19 dash style
        /// as int, and 20–26 the seven booleans. Any exception during the write is swallowed, so a
        /// failed save is silent.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                regkey.SetValue(nameMain + strAdd,
                                     new string[]{
                                         m_version.ToString(), 
                                         this.Center.X.ToString(), 
                                         this.Center.Y.ToString(),
                                         this.StraightLength.ToString(), 
                                         this.Radius.ToString(), 
                                         this.Angle_Degree.ToString(),
                                         this.Color.A.ToString(), 
                                         this.Color.R.ToString(), 
                                         this.Color.G.ToString(), 
                                         this.Color.B.ToString(),
                                         this.AreaOfLimit.Left.ToString(),
                                         this.AreaOfLimit.Top.ToString(),
                                         this.AreaOfLimit.Width.ToString(),
                                         this.AreaOfLimit.Height.ToString(),
                                         this.Border_Color.A.ToString(),
                                         this.Border_Color.R.ToString(),
                                         this.Border_Color.G.ToString(),
                                         this.Border_Color.B.ToString(),
                                         this.Border_Pen.Width.ToString(),
                                         ((int)this.Border_Pen.DashStyle).ToString(),
                                         this.ShowBorder.ToString(),
                                         this.Resizable.ToString(),
                                         this.Rotatable.ToString(),
                                         this.Movable.ToString(),
                                         this.Visible.ToString(),
                                         this.VisibleAsMember.ToString(),
                                         this.TransparentForMover.ToString(),
                                     },
                                     RegistryValueKind.MultiString
                                     );
            }
            catch 
            {
            }
        }
        /// <summary>
        /// Returns null in any of these cases: frm or mvr is null, the value is missing, it has
        /// other than 27 entries, entry 0 is not 823, or any conversion throws.
        /// </summary>
        public static Strip_DualMove FromRegistry(Form frm, Mover mvr, RegistryKey  regkey, string strAdd)
        {
            try
            {
                string[] ss = (string[])regkey.GetValue(nameMain + strAdd);
                if (frm != null && mvr != null &&
                    ss != null && ss.Length == 27 &&
                    Convert.ToInt32(ss[0]) == 823)
                {
                    // Each Auxi_Convert call gets a start index that matches the layout written by
                    // IntoRegistry: center at 1, fill color at 6, limit rectangle at 10.
                    Strip_DualMove se = new Strip_DualMove(
                        frm, mvr,
                        Auxi_Convert.ToPointF(ss, 1),
                        Convert.ToDouble(ss[3]),
                        Convert.ToSingle(ss[4]),
                        Convert.ToDouble(ss[5]),
                        Auxi_Convert.ToColor(ss, 6),
                        Auxi_Convert.ToRectangleF(ss,10)
                        );
                    if (se != null)
                    {
                        // The pen is rebuilt from index 14, where IntoRegistry wrote the border
                        // color, width and dash style.
                        se.Border_Pen         = Auxi_Convert.ToPen(ss, 14);
                        // Indices 20 to 26 follow the same boolean order as the save: ShowBorder,
                        // Resizable, Rotatable, Movable, Visible, VisibleAsMember,
                        // TransparentForMover.
                        se.ShowBorder         = Convert.ToBoolean(ss[20]);
                        se.Resizable          = Convert.ToBoolean(ss[21]);
                        se.Rotatable          = Convert.ToBoolean(ss[22]);
                        se.Movable            = Convert.ToBoolean(ss[23]);
                        se.Visible            = Convert.ToBoolean(ss[24]);
                        se.VisibleAsMember    = Convert.ToBoolean(ss[25]);
                        se.TransparentForMover= Convert.ToBoolean(ss[26]);
                    }
                    return se;
                }
                else { return null; }
            }
            catch{ return null; }
        }
    }

}

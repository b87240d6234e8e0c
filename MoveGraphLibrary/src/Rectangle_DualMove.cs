/*
 * Defines a rectangle that can be moved, resized and rotated, and that can be tied to a parent by
 * ID. Move either shifts the rectangle itself or, when a parent ID is set, forwards the shift to
 * the matching Supervisor entry's Source. IntoRegistry saves the full state as one multi-string
 * registry value. FromRegistry reads that value back only if the value has exactly 27 entries and
 * carries the matching version number. Copy rebuilds the shape at a new center through the
 * center-and-angle constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace MoveGraphLibrary {
    /// <summary>
    /// Adds parent-aware moving, copying and registry persistence on top of Rectangle_Uni.
    /// </summary>
    public class Rectangle_DualMove : Rectangle_Uni {

        // ============================================================================
        private const string nameMain = "Rectangle_DualMove_";

        // ============================================================================
        private int m_version = 823;

        // ============================================================================
        public Rectangle_DualMove(Form frm, Mover mvr, PointF ptLT, float w, float h,
                                Color clr, RectangleF rc_limit)
            : base(frm, mvr, ptLT, w, h, clr, rc_limit) {
        } // ctor-1

        // ============================================================================
        public Rectangle_DualMove(Form frm, Mover mvr, PointF ptLT, float w, float h,
                                Color clr)
            : this(frm, mvr, ptLT, w, h, clr, RectangleF.Empty) {
        } // ctor-2

        // ============================================================================
        public Rectangle_DualMove(Form frm, Mover mvr, PointF ptC, float w, float h, double angleDegree,
                                Color clr, RectangleF rc_limit)
            : base(frm, mvr, ptC, w, h, angleDegree, clr, rc_limit) {
        } // ctor-3

        // ============================================================================
        public Rectangle_DualMove(Form frm, Mover mvr, PointF ptC, float w, float h, double angleDegree,
                                Color clr)
            : this(frm, mvr, ptC, w, h, angleDegree, clr, RectangleF.Empty) {
        } // ctor-4

        // ============================================================================
        public Rectangle_DualMove Copy(Form frm, Mover mvr, PointF ptC){
            // Uses the center-based constructor, so the copy keeps this rectangle's size, angle,
            // color and limit area but is centered at ptC rather than at this.Center.
            Rectangle_DualMove rdm
             = new Rectangle_DualMove(frm, mvr, ptC, this.Width, this.Height, this.Angle_Degree, this.Color,
                this.AreaOfLimit);
            // Border, resize, rotate, move and mover-transparency settings are copied one by one
            // after construction.
            rdm.Border_Color = this.Border_Color;
            rdm.Border_DashStyle = this.Border_DashStyle;
            rdm.Border_Width = this.Border_Width;
            rdm.ShowBorder = this.ShowBorder;

            rdm.Resizable = this.Resizable;
            rdm.Rotatable = this.Rotatable;
            rdm.Movable = this.Movable;

            rdm.TransparentForMover = this.TransparentForMover;

            return rdm;
        }

        // ============================================================================
        // ============================================================================
        public PointF InfoPoint {
            // Reports the center, the same point IntoRegistry stores and FromRegistry passes to
            // the center-based constructor.
            get{ return this.Center;}
        } // InfoPoint

        // ============================================================================
        public bool Free{
            // Any ParentID of zero or below counts as free; the setter ignores the assigned value
            // and always resets ParentID to 0, detaching the rectangle.
            get { return this.ParentID <= 0; }
            set { this.ParentID = 0; }
        } // Free

        // ============================================================================
        public override void Move(int dx, int dy) {

            // A free rectangle moves itself; otherwise the whole parent's Source is moved by the
            // same offset. If no Supervisor entry has that ID, pos is negative and nothing moves.
            if (this.Free) base.Move(dx, dy);
            else {
                int pos =  Supervisor.FoundByID(this.ParentID);
                if (pos >= 0) Supervisor[pos].Source.Move(dx, dy);
            }
        } // Move(int, int)

        // ============================================================================
        public void IntoRegistry(RegistryKey regkey, string strAdd) {
            try {
                // Stores 27 strings in this order: 0 version, 1–2 center, 3–4 size, 5 angle, 6–9
                // fill ARGB, 10–13 limit area, 14–17 border ARGB, 18 pen width, 19 dash style as
                // int, 20 ShowBorder, 21–26 flags. Any exception is swallowed, so a failed write
                // leaves no sign.
                regkey.SetValue(nameMain + strAdd,
                    new string[] {
                    this.m_version.ToString(),
                    this.Center.X.ToString(),
                    this.Center.Y.ToString(),
                    this.Width.ToString(),
                    this.Height.ToString(),
                    this.Angle_Degree.ToString(),
                    (this.Color.A).ToString(),
                    (this.Color.R).ToString(),
                    (this.Color.G).ToString(),
                    (this.Color.B).ToString(),

                    this.AreaOfLimit.Left.ToString(),
                    this.AreaOfLimit.Top.ToString(),
                    this.AreaOfLimit.Width.ToString(),
                    this.AreaOfLimit.Height.ToString(),

                    (this.Border_Color.A).ToString(),
                    (this.Border_Color.R).ToString(),
                    (this.Border_Color.G).ToString(),
                    (this.Border_Color.B).ToString(),
                    (this.Border_Pen.Width).ToString(),
                    ((int)this.Border_Pen.DashStyle).ToString(),


                    this.ShowBorder.ToString(),
                    this.Resizable.ToString(),
                    this.Rotatable.ToString(),
                    this.Movable.ToString(),
                    this.Visible.ToString(),
                    this.VisibleAsMember.ToString(),

                    this.TransparentForMover.ToString()
                    },

                    RegistryValueKind.MultiString);
            }
            catch { }
        } // IntoRegistry(RegistryKey, string)

        // ============================================================================
        public static Rectangle_DualMove FromRegistry(Form frm, Mover mvr,
            RegistryKey regkey, string strAdd) {
            try {
                // A missing value gives null and a non-string[] value throws; both end in a null
                // return.
                string[] auxAr = ((string[])regkey.GetValue(nameMain + strAdd));
                // Both the form and the mover must be non-null, the count must match the 27
                // entries written by IntoRegistry, and the version must be 823; any other case
                // returns null.
                if ( frm !=null && mvr !=null
                    && auxAr != null && auxAr.Length == 27
                    && Convert.ToInt32(auxAr[0])==823) {
                        Rectangle_DualMove rdm 
                            = new Rectangle_DualMove(
                                frm, mvr,
                                Auxi_Convert.ToPointF(auxAr, 1),
                                Convert.ToSingle(auxAr[3]), Convert.ToSingle(auxAr[4]), 
                                Convert.ToDouble(auxAr[5]), Auxi_Convert.ToColor(auxAr, 6),
                                Auxi_Convert.ToRectangleF(auxAr, 10));
                        if (rdm != null) {
                            // Rebuilds the border pen from entries 14–19, which hold color, width
                            // and dash style.
                            rdm.Border_Pen = Auxi_Convert.ToPen(auxAr, 14);
                            rdm.ShowBorder = Convert.ToBoolean(auxAr[20]);

                            rdm.Resizable = Convert.ToBoolean(auxAr[21]);
                            rdm.Rotatable = Convert.ToBoolean(auxAr[22]);
                            rdm.Movable = Convert.ToBoolean(auxAr[23]);
                            rdm.Visible = Convert.ToBoolean(auxAr[24]);
                            rdm.VisibleAsMember = Convert.ToBoolean(auxAr[25]);
                            // Every flag is parsed with Convert.ToBoolean; any unparsable entry
                            // throws and the catch returns null.
                            rdm.TransparentForMover = Convert.ToBoolean(auxAr[26]);
                        }
                        return rdm;
                }
                else return null;
            }
            catch { return null; }
        } // FromRegistry(Form, Mover, RegistryKey, string)

    } // class Rectangle_DualMove
}

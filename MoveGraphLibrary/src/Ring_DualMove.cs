/*
 * A ring that moves itself while free, but once tied to a parent passes each drag to that parent's
 * source, found through the mover. It can copy itself to a new center and report a point opposite
 * its angle. It can also save and restore its whole state as a 34-item multi-string registry
 * value. IntoRegistry and FromRegistry share one fixed layout and the version mark 823, so they
 * must change together.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.Win32;

namespace MoveGraphLibrary
{
    public class Ring_DualMove : Ring_Uni
    {
        /// <summary>
        /// Prefix of the registry value name; strAdd is appended so that several rings can be saved
        /// under one key.
        /// </summary>
        private const string nameMain = "Ring_DualMove_";

        /// <summary>
        /// Written as the first item. FromRegistry accepts only the literal 823, so this field and
        /// that check must agree.
        /// </summary>
        private int m_version = 823;

        /**************************** Konstruktoren *************************************/
        public Ring_DualMove(Form frm, Mover mvr, PointF ptC, float rIn, float rOut, double angleDegree, Color clr, RectangleF rc_limit)
            : base(frm, mvr, ptC, rIn, rOut, angleDegree, clr, rc_limit)
        {
        }

        public Ring_DualMove(Form frm, Mover mvr, PointF ptC, float rIn, float rOut, double angleDegree, Color clr)
            : this(frm, mvr, ptC, rIn, rOut, angleDegree, clr, RectangleF.Empty)
        {
        }

        public Ring_DualMove Copy(Form frm, Mover mvr, PointF ptC)
        {
            // Same geometry, colour and limit area, but centred at ptC; the parent link and
            // visibility flags are not copied.
            Ring_DualMove ring = new Ring_DualMove(frm, mvr, ptC, this.RadiusInner, this.RadiusOuter, this.Angle_Degree, this.Color, this.AreaOfLimit);
            ring.Border_Color = this.Border_Color;
            ring.Border_DashStyle = this.Border_DashStyle;
            ring.Border_Width = this.Border_Width;
            ring.ShowBorder = this.ShowBorder;

            ring.Color_Auxi = this.Color_Auxi;
            ring.ShowLine = this.ShowLine;

            ring.Resizable = this.Resizable;
            ring.Rotatable = this.Rotatable;
            ring.Movable = this.Movable;

            ring.TransparentForMover = this.TransparentForMover;

            return ring;
        }

        public PointF InfoPoint
        {
            get
            {
                // Midway between the two radii and half a turn from Angle. For example, radii 20
                // and 40 give a point 30 from the center, opposite the angle.
                float rInfo = (this.RadiusInner + this.RadiusOuter) / 2f;
                double angleInfo = this.Angle + Math.PI;
                return Auxi_Geometry.PointToPoint(this.Center, angleInfo, rInfo);
            }
        }

        public bool Free
        {
            // A parent ID of zero or below means the ring has no parent and moves itself.
            get { return this.ParentID <= 0; }
            set { this.ParentID = 0; }
        }

        public override void Move(int dx, int dy)
        {
            if (this.Free)
            {
                base.Move(dx, dy);
            }
            else
            {
                // FoundByID gives the parent's index in the supervising mover. A negative index
                // means the parent is not there, and then nothing moves.
                int parent = this.Supervisor.FoundByID(this.ParentID);

                if (parent >= 0)
                {
                    this.Supervisor[parent].Source.Move(dx, dy);
                }
            }
        }


        //
        // die RegKey 
        //
        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            // Any failure while writing is swallowed, so the caller gets no sign that nothing was
            // saved.
            try
            {
                // Layout: 0 version, 1-2 center, 3-4 inner and outer radius, 5 angle in degrees,
                // 6-9 colour ARGB, 10-13 limit area left, top, width and height. Then 14-19 border
                // pen colour ARGB, width and dash style, 20-25 the auxiliary pen likewise, and
                // 26-33 the eight flags. Numbers use the current culture's format.
                regkey.SetValue(Ring_DualMove.nameMain + strAdd,
                    new string[34]{
                            this.m_version.ToString()                                                     ,
                        this.Center.X.ToString() ,
                        this.Center.Y.ToString() ,
                        this.RadiusInner.ToString() ,
                        this.RadiusOuter.ToString() ,
                        this.Angle_Degree.ToString()        ,
                        
                        this.Color.A.ToString() ,
                        this.Color.R.ToString() ,
                        this.Color.G.ToString() ,
                        this.Color.B.ToString() ,
                        
                        this.AreaOfLimit.Left.ToString() ,
                        this.AreaOfLimit.Top.ToString() ,
                        this.AreaOfLimit.Width.ToString() ,
                        this.AreaOfLimit.Height.ToString() ,

                        this.Border_Color.A.ToString() ,
                        this.Border_Color.R.ToString() ,
                        this.Border_Color.G.ToString() ,
                        this.Border_Color.B.ToString() ,
                        this.Border_Pen.Width.ToString() ,
                        ((int)(this.Border_Pen.DashStyle)).ToString() ,

                        this.Color_Auxi.A.ToString() ,
                        this.Color_Auxi.R.ToString() ,
                        this.Color_Auxi.G.ToString() ,
                        this.Color_Auxi.B.ToString() ,
                        this.Pen_Auxi.Width.ToString() ,
                        ((int)(this.Pen_Auxi.DashStyle)).ToString() ,

                        this.ShowBorder.ToString() ,
                        this.ShowLine.ToString() ,
                        this.Resizable.ToString() ,
                        this.Rotatable.ToString() ,
                        this.Movable.ToString() ,
                        this.Visible.ToString() ,
                        this.VisibleAsMember.ToString() ,
                        this.TransparentForMover.ToString()
                    },
                    RegistryValueKind.MultiString
                    );
            }
            catch { }
        }


        //
        // der Registry-Konstruktor
        //
        public static Ring_DualMove FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
        {
            try
            {
                // A missing value gives null, and a value of another kind makes the cast throw;
                // both cases end in a null result.
                string[] strValue = (string[])regkey.GetValue(Ring_DualMove.nameMain + strAdd);
                // The form, the mover, a length of exactly 34 and version 823 are all required;
                // otherwise null is returned.
                if (frm != null && mvr != null && strValue != null && strValue.Length == 34 && Convert.ToInt32(strValue[0]) == 823)
                {
                    // The indices passed to the Auxi_Convert helpers follow the layout written by
                    // IntoRegistry.
                    Ring_DualMove ring = new Ring_DualMove(
                        frm, mvr,
                        Auxi_Convert.ToPointF(strValue, 1),
                        Convert.ToSingle(strValue[3]), Convert.ToSingle(strValue[4]), Convert.ToDouble(strValue[5]),
                        Auxi_Convert.ToColor(strValue, 6),
                        Auxi_Convert.ToRectangleF(strValue, 10)
                        );

                    if (ring != null)
                    {
                        // Both pens are restored after construction from their saved colour, width
                        // and dash style.
                        ring.Border_Pen = Auxi_Convert.ToPen(strValue, 14);
                        ring.Pen_Auxi = Auxi_Convert.ToPen(strValue, 20);

                        ring.ShowBorder = Convert.ToBoolean(strValue[26]);
                        ring.ShowLine = Convert.ToBoolean(strValue[27]);
                        ring.Resizable = Convert.ToBoolean(strValue[28]);
                        ring.Rotatable = Convert.ToBoolean(strValue[29]);
                        ring.Movable = Convert.ToBoolean(strValue[30]);
                        ring.Visible = Convert.ToBoolean(strValue[31]);
                        ring.VisibleAsMember = Convert.ToBoolean(strValue[32]);
                        ring.TransparentForMover = Convert.ToBoolean(strValue[33]);
                    }
                    return ring;
                }
                return null;
            }
            catch
            {
                // Any parse or conversion error returns null rather than a partly restored ring.
                return null;
            }
        }
    }
}

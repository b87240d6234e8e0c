namespace MoveGraphLibrary {
    using Microsoft.Win32;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Class of the wired text of 701 version - "limited" allowed text location movement area
    /// </summary>
    public class CommentToRectLimited : CommentToRect {
        /// <summary>
        /// Class constructor with full set of parameters
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="rc">rectangle which is wired to by this text</param>
        /// <param name="xcoef">coefficient of horizontal position</param>
        /// <param name="ycoef">coefficient of vertical position</param>
        /// <param name="txt">text string</param>
        /// <param name="fnt">font of text</param>
        /// <param name="ang_Deg">rotation angle in degree (clock-wise)</param>
        /// <param name="clr">color of text</param>
        /// <param name="rcLimit">limiting rectangle of movement area</param>
        public CommentToRectLimited(Form frm, RectangleF rc, double xcoef, double ycoef,
                                   string txt, Font fnt, double ang_Deg, Color clr, RectangleF rcLimit)
            : base(frm, rc, xcoef, ycoef, txt, fnt, ang_Deg, clr) {
            // Set after the base constructor has placed the text. The setter pulls the centre
            // inside rcLimit if it starts outside.
            MovementArea = rcLimit;
        }

        /// <summary>
        /// Class rotatable constructor (when color is suggested as the form's foreground one)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="rc">rectangle which is wired to by this text</param>
        /// <param name="xcoef">coefficient of horizontal position</param>
        /// <param name="ycoef">coefficient of vertical position</param>
        /// <param name="txt">text string</param>
        /// <param name="fnt">font of text</param>
        /// <param name="ang_Deg">rotation angle in degree (clock-wise)</param>
        /// <param name="rcLimit">limiting rectangle of movement area</param>
        public CommentToRectLimited(Form frm, RectangleF rc, double xcoef, double ycoef,
                                   string txt, Font fnt, double ang_Deg, RectangleF rcLimit)
            : this(frm, rc, xcoef, ycoef, txt, fnt, ang_Deg, frm.ForeColor, rcLimit) { }

        /// <summary>
        /// Class constructor without rotation angle parameter (0 by default)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="rc">rectangle which is wired to by this text</param>
        /// <param name="xcoef">coefficient of horizontal position</param>
        /// <param name="ycoef">coefficient of vertical position</param>
        /// <param name="txt">text string</param>
        /// <param name="fnt">font of text</param>
        /// <param name="clr">color of text</param>
        /// <param name="rcLimit">limiting rectangle of movement area</param>
        public CommentToRectLimited(Form frm, RectangleF rc, double xcoef, double ycoef,
                                   string txt, Font fnt, Color clr, RectangleF rcLimit)
            : this(frm, rc, xcoef, ycoef, txt, fnt, 0, clr, rcLimit) { }

        /// <summary>
        /// Class constructor without font parameter (of the form's font)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="rc">rectangle which is wired to by this text</param>
        /// <param name="xcoef">coefficient of horizontal position</param>
        /// <param name="ycoef">coefficient of vertical position</param>
        /// <param name="txt">text string</param>
        /// <param name="ang_Deg">rotation angle in degree (clock-wise)</param>
        /// <param name="clr">color of text</param>
        /// <param name="rcLimit">limiting rectangle of movement area</param>
        public CommentToRectLimited(Form frm, RectangleF rc, double xcoef, double ycoef,
                                   string txt, Color clr, double ang_Deg, RectangleF rcLimit)
            : this(frm, rc, xcoef, ycoef, txt, frm.Font, ang_Deg, clr, rcLimit) { }

        /// <summary>
        /// Class fully rotatable constructor (when color and font are suggested as the form's ones)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="rc">rectangle which is wired to by this text</param>
        /// <param name="xcoef">coefficient of horizontal position</param>
        /// <param name="ycoef">coefficient of vertical position</param>
        /// <param name="txt">text string</param>
        /// <param name="ang_Deg">rotation angle in degree (clock-wise)</param>
        /// <param name="rcLimit">limiting rectangle of movement area</param>
        public CommentToRectLimited(Form frm, RectangleF rc, double xcoef, double ycoef,
                                   string txt, double ang_Deg, RectangleF rcLimit)
            : this(frm, rc, xcoef, ycoef, txt, frm.Font, ang_Deg, frm.ForeColor, rcLimit) { }

        /// <summary>
        /// Class non-rotatable constructor (rotation angle is 0 by default and color is suggested as the form's one)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="rc">rectangle which is wired to by this text</param>
        /// <param name="xcoef">coefficient of horizontal position</param>
        /// <param name="ycoef">coefficient of vertical position</param>
        /// <param name="txt">text string</param>
        /// <param name="fnt">font of text</param>
        /// <param name="rcLimit">limiting rectangle of movement area</param>
        public CommentToRectLimited(Form frm, RectangleF rc, double xcoef, double ycoef,
                                   string txt, Font fnt, RectangleF rcLimit)
            : this(frm, rc, xcoef, ycoef, txt, fnt, 0, frm.ForeColor, rcLimit) { }

        /// <summary>
        /// Class non-rotatable constructor (rotation angle is 0 and font are suggested as the form's ones by default)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="rc">rectangle which is wired to by this text</param>
        /// <param name="xcoef">coefficient of horizontal position</param>
        /// <param name="ycoef">coefficient of vertical position</param>
        /// <param name="txt">text string</param>
        /// <param name="clr">color of text</param>
        /// <param name="rcLimit">limiting rectangle of movement area</param>
        public CommentToRectLimited(Form frm, RectangleF rc, double xcoef, double ycoef,
                                   string txt, Color clr, RectangleF rcLimit)
            : this(frm, rc, xcoef, ycoef, txt, frm.Font, 0, clr, rcLimit) { }

        /// <summary>
        /// Class non-rotatable constructo (rotation angle is 0, color and font are suggested as the form's one)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="rc">rectangle which is wired to by this text</param>
        /// <param name="xcoef">coefficient of horizontal position</param>
        /// <param name="ycoef">coefficient of vertical position</param>
        /// <param name="txt">text string</param>
        /// <param name="rcLimit">limiting rectangle of movement area</param>
        public CommentToRectLimited(Form frm, RectangleF rc, double xcoef, double ycoef,
                                   string txt, RectangleF rcLimit)
            : this(frm, rc, xcoef, ycoef, txt, frm.Font, 0, frm.ForeColor, rcLimit) { }

        /// <summary>
        /// Class constructor by CommentToRect object
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="cmnt">CommentToRect "parent" object</param>
        /// <param name="rcLimit">limiting rectangle of movement area</param>
        public CommentToRectLimited(Form frm, CommentToRect cmnt, RectangleF rcLimit)
            : this(frm, cmnt.ParentRect, cmnt.XCoefficient, cmnt.YCoefficient, cmnt.Text, cmnt.Font, cmnt.Angle_Degree, cmnt.Color, rcLimit) {
            // The chained constructor copies only geometry, text, font, angle and colour. These
            // flags are taken from cmnt here, after MovementArea may already have shifted the
            // location.
            Rotatable = cmnt.Rotatable;
            Movable = cmnt.Movable;
            Visible = cmnt.Visible;
            VisibleAsMember = cmnt.VisibleAsMember;
            TransparentForMover = cmnt.TransparentForMover;
        }

        /// <summary>
        /// Movement area Get/Set property
        /// </summary>
        public RectangleF MovementArea {
            get { return rcCenterMovement; }
            set {
                // Rebuilt from its four edges. If the current Location falls outside, the whole
                // object is shifted so its centre lands at the point Point_MoveIntoRectangle
                // gives. Contains treats the right and bottom edges as outside, so a point exactly
                // on them counts as outside. An area of zero width or height contains no point at
                // all.
                rcCenterMovement = RectangleF.FromLTRB(value.Left, value.Top, value.Right, value.Bottom);
                if (!rcCenterMovement.Contains(Location)) {
                    PointF ptmv;                                    // Location moved into the limiting rectangle
                    Auxi_Geometry.Point_MoveIntoRectangle(Location, rcCenterMovement, out ptmv);
                    // Move takes whole pixels. Convert.ToInt32 rounds each difference to the
                    // nearest integer, with halves going to the even one: a shift of 2.5 becomes 2
                    // and 3.5 becomes 4. Location can therefore end a fraction of a pixel from the
                    // computed point.
                    Move(Convert.ToInt32(ptmv.X - Location.X), Convert.ToInt32(ptmv.Y - Location.Y));
                }
            }
        }

        /// <summary>
        /// Overriding the node movement method - limited center one
        /// </summary>
        /// <param name="iNode">number of moving node</param>
        /// <param name="dx">horizontal increment</param>
        /// <param name="dy">vertical increment</param>
        /// <param name="ptMouse">screen mouse position</param>
        /// <param name="catcher">mouse button catcher</param>
        /// <returns>move possible flag</returns>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher) {
            bool bMovable = false;
            if (catcher == MouseButtons.Left) {                 // center point will be moved - limited!
                // A left drag is all or nothing. If the shifted centre would leave
                // rcCenterMovement, the step is refused and false is returned, even when only one
                // of dx and dy crosses the edge. The whole object moves through base.Move whatever
                // iNode is.
                if (rcCenterMovement.Contains(Location + new Size(dx, dy))) {
                    base.Move(dx, dy);
                    bMovable = true;
                }
            }
            else if (catcher == MouseButtons.Right) {           // normal behaviour in other case - on node 2 movement request
                // Right-button requests reach the base class with no limit check, and true is
                // returned whatever the base call does. Any other button returns false.
                base.MoveNode(iNode, dx, dy, ptMouse, catcher);
                bMovable = true;
            }
            return bMovable;
        }

        /// <summary>
        /// Into registry - current object moving
        /// </summary>
        /// <param name="regkey">opened key for writing</param>
        /// <param name="name">writing sub key name (for this object)</param>
        public void IntoRegistry(RegistryKey regkey, string name) {
            // The base record goes under name and the eight extra strings under name + "_rcLimit";
            // FromRegistry needs both. Any exception is swallowed, so the base value may be
            // written without the limit value.
            try {
                // 'parents' recording
                base.IntoRegistry(regkey, name);                // + main recording information
                // additional information writing
                regkey.SetValue(name + "_rcLimit", new string[] { ParentRect.X.ToString(), ParentRect.Y.ToString(), ParentRect.Width.ToString(), ParentRect.Height.ToString(), MovementArea.X.ToString(), MovementArea.Y.ToString(), MovementArea.Width.ToString(), MovementArea.Height.ToString() }, RegistryValueKind.MultiString);
            }
            catch { }
        }

        /// <summary>
        /// From registry - moving of current object
        /// </summary>
        /// <param name="form">frm - form for the "wired" rectangle determining</param>
        /// <param name="regkey">opened key for reading</param>
        /// <param name="name">reading sub key name (for this object)</param>
        /// <returns>result CommentToRectLimited object</returns>
        public static CommentToRectLimited FromRegistry(Form form, RegistryKey regkey, string name) {
            try {
                string[] sParams = (string[])regkey.GetValue(name);
                string[] sParamsLimit = (string[])regkey.GetValue(name + "_rcLimit");
                // Accepted only when both values exist, the main record has exactly 23 strings
                // starting with 701, and the limit record has exactly 8. Anything else gives null.
                // A non-numeric first string throws and is caught, which also gives null.
                if ((form != null) && (sParams != null) && (sParams.Length == 23) && (Convert.ToInt32(sParams[0]) == m_version) && (sParamsLimit != null) && (sParamsLimit.Length == 8)) {
                    // The limit record holds ParentRect in strings 0 to 3 and MovementArea in 4 to
                    // 7, the order IntoRegistry writes. The first rectangle is handed to the base
                    // reader as the wired rectangle.
                    RectangleF rcThisLimit = Auxi_Convert.ToRectangleF(sParamsLimit, 0), rcMovementLimit = Auxi_Convert.ToRectangleF(sParamsLimit, 4);
                    CommentToRect cmnt = CommentToRect.FromRegistry(form, rcThisLimit, regkey, name);  // previous version object reading trial
                    if (cmnt != null) {                                     // appropriate version object reading
                        CommentToRectLimited lmt = new CommentToRectLimited(form, cmnt, rcMovementLimit); // own object creation
                        return lmt;
                    }
                }
                return null;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Into binary file - current object moving
        /// </summary>
        /// <param name="bw">BinaryWriter object instance</param>
        public void IntoFile(BinaryWriter bw) {
            try {
                // The stream order is version, ParentRect, MovementArea, then the base record, and
                // FromFile reads in the same order. Exceptions are swallowed, so a failed write
                // can leave part of a record in the stream.
                bw.Write(m_version);                            // write out version number
                // Recording
                Auxi_IO.Write_RectangleF(bw, ParentRect);
                Auxi_IO.Write_RectangleF(bw, MovementArea);
                base.IntoFile(bw);                              // main information recording
            }
            catch { }
        }

        /// <summary>
        /// From binary file - moving of current object
        /// </summary>
        /// <param name="form">frm - form for the "wired" rectangle determining</param>
        /// <param name="br">BinaryReader object instance</param>
        /// <returns>result CommentToRectLimited object</returns>
        public static CommentToRectLimited FromFile(Form form, BinaryReader br) {
            try {
                int iVersion = br.ReadInt32();
                // The version is read before form is checked, so the four bytes are consumed in
                // either case. A null result leaves the stream past the version.
                if ((form == null) || (iVersion != m_version)) {    // previous or inappropriate version
                    return null;
                }
                // Any read failure from here on returns null, with the stream left wherever the
                // failure happened.
                RectangleF rcThisLimit = Auxi_IO.Read_RectangleF(br), rcMovementLimit = Auxi_IO.Read_RectangleF(br);
                CommentToRect cmnt = CommentToRect.FromFile(form, rcThisLimit, br); // previous version object reading trial
                if (cmnt != null) {                                     // appropriate version object reading
                    CommentToRectLimited lmt = new CommentToRectLimited(form, cmnt, rcMovementLimit); // own object creation
                    return lmt;
                }
                return null;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// FromRegistry and FromFile accept only this version, so a change makes saved objects stop
        /// loading.
        /// </summary>
        private const int m_version = 701;                  // current class version number
        /// <summary>
        /// Left-button node moves and the MovementArea setter keep the centre within this
        /// rectangle.
        /// </summary>
        private RectangleF rcCenterMovement;                // rectangle of legal movement of center
    }
}

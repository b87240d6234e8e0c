namespace MoveGraphLibrary {
    using Microsoft.Win32;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Class of the information by request - framed text with cross in the corner for action stop
    /// </summary>
    public class InfoOnRequest : Text_Horizontal {
        /// <summary>
        /// This class constructor
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <param name="ptLeftTop">left-top corner position</param>
        /// <param name="txt">text string</param>
        /// <param name="fnt">font of text</param>
        /// <param name="clr">text color</param>
        /// <param name="show_frame">text frame existence flag</param>
        /// <param name="back">background color</param>
        public InfoOnRequest(Form frm, Button btn, Delegate_NoParams moverRenew, PointF ptLeftTop,
                             string txt, Font fnt, Color clr, bool show_frame, Color back) : base(frm, ptLeftTop, txt, fnt, clr, show_frame, back) {
            // Fields are set before CalcSizes runs. fCloseSide already holds 24 because field
            // initialisers run before the base constructor.
            btnQuestion = btn;
            RenewParentMover = moverRenew;
            CalcSizes();
        }

        /// <summary>
        /// This class constructor without frame flag parameter (frame shown by default)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <param name="ptLeftTop">left-top corner position</param>
        /// <param name="txt">text string</param>
        /// <param name="fnt">font of text</param>
        /// <param name="clr">text color</param>
        /// <param name="back">background color</param>
        public InfoOnRequest(Form frm, Button btn, Delegate_NoParams moverRenew, PointF ptLeftTop,
                             string txt, Font fnt, Color clr, Color back) : this(frm, btn, moverRenew, ptLeftTop, txt, fnt, clr, true, back) { }

        /// <summary>
        /// This class constructor without background color glag parameter (opaque background by default)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <param name="ptLeftTop">left-top corner position</param>
        /// <param name="txt">text string</param>
        /// <param name="fnt">font of text</param>
        /// <param name="clr">text color</param>
        public InfoOnRequest(Form frm, Button btn, Delegate_NoParams moverRenew, PointF ptLeftTop,
                             string txt, Font fnt, Color clr) : this(frm, btn, moverRenew, ptLeftTop, txt, fnt, clr, true, SystemColors.Control) { }

        /// <summary>
        /// This class constructor without color parameter (from parent form by default)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <param name="ptLeftTop">left-top corner position</param>
        /// <param name="txt">text string</param>
        /// <param name="fnt">font of text</param>
        public InfoOnRequest(Form frm, Button btn, Delegate_NoParams moverRenew, PointF ptLeftTop,
                             string txt, Font fnt) : this(frm, btn, moverRenew, ptLeftTop, txt, fnt, frm.ForeColor) { }

        /// <summary>
        /// This class constructor without font parameter (from parent form by default)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <param name="ptLeftTop">left-top corner position</param>
        /// <param name="txt">text string</param>
        /// <param name="clr">text color</param>
        public InfoOnRequest(Form frm, Button btn, Delegate_NoParams moverRenew,
                             PointF ptLeftTop, string txt, Color clr) : this(frm, btn, moverRenew, ptLeftTop, txt, frm.Font, clr) { }

        /// <summary>
        /// This class constructor without color/font parameter (from parent form by default)
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <param name="ptLeftTop">left-top corner position</param>
        /// <param name="txt">text string</param>
        public InfoOnRequest(Form frm, Button btn, Delegate_NoParams moverRenew,
                             PointF ptLeftTop, string txt) : this(frm, btn, moverRenew, ptLeftTop, txt, frm.Font, frm.ForeColor) { }

        /// <summary>
        /// This class constructor by external Text_Horizontal object
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <param name="txthor">Text_Horizontal parent object</param>
        public InfoOnRequest(Form frm, Button btn, Delegate_NoParams moverRenew, Text_Horizontal txthor)
            : this(frm, btn, moverRenew, txthor.Location, txthor.Text, txthor.Font, txthor.Color, txthor.ShowFrame, txthor.BackColor) { Visible = txthor.Visible; }

        /// <summary>
        /// Visible property of object
        /// </summary>
        public new bool Visible {
            set {
                // Hides the base property, so the parameters form is closed only when visibility
                // is set through an InfoOnRequest reference, not through a Text_Horizontal one.
                base.Visible = value;
                if (!value) {                       // invisible
                    CloseTuningForm();              // parameters form closed automatically
                }
            }
            get { return base.Visible; }
        }

        /// <summary>
        /// Well-sized text sizes calculation
        /// </summary>
        private new void CalcSizes() {
            // This method hides the base one rather than overriding it, so calls made inside the
            // base class run only the base version. The extra width for the cross exists only
            // after this class calls CalcSizes: in the constructor and in the Text and Font
            // setters.
            base.CalcSizes();
            // Widens the text area by the cross square. A base width of 100 becomes 124 with the
            // default side of 24.
            fW += fCloseSide;
            // The square sits wAdd/3 in from the right edge and hAdd/2 down from the top, matching
            // the text's left and top inset in Draw. For example, with Right 200, Top 50, wAdd 9
            // and hAdd 6, it spans 173 to 197 by 53 to 77.
            rcClose = new RectangleF(RectAround.Right-(fCloseSide+wAdd/3f), RectAround.Top+hAdd/2f, fCloseSide, fCloseSide);
        }

        /// <summary>
        /// Associated button - getter
        /// </summary>
        public Control AssociatedButton { get { return btnQuestion; } }

        /// <summary>
        /// Renewing the parent mover
        /// </summary>
        public void MoverRenewAttempt() {
            // A null delegate means there is no mover to renew, so the call is skipped.
            if (RenewParentMover != null)
                RenewParentMover();         // move renewing delegate call
        }

        /// <summary>
        /// Location data member property
        /// </summary>
        public new PointF Location {
            set {
                // Routed through Move so rcClose follows. The offset is rounded to whole pixels,
                // so a fractional target is not kept exactly.
                Move(Convert.ToInt32(value.X - ptLT.X), Convert.ToInt32(value.Y - ptLT.Y));
            }
            get { return ptLT; }
        }

        /// <summary>
        /// Text data member property
        /// </summary>
        public new string Text {
            set {
                // A null or empty string is ignored and the old text kept. Sizes are recomputed
                // before the cover because the cover is built from rcClose and RectAround.
                if (!string.IsNullOrEmpty(value)) {     // string is not null or empty
                    base.Text = value;                  // dresponsive text data member
                    CalcSizes();                        // text sizes renewing
                    DefineCover();                      // cursor cover renewing
                }
            }
            get { return base.Text; }
        }

        /// <summary>
        /// Font data member property
        /// </summary>
        public new Font Font {
            set {
                // Unlike Text, the value is not checked here. The same order applies: sizes first,
                // cover second.
                base.Font = value;
                CalcSizes();                            // text sizes renewing
                DefineCover();                          // cursor cover renewing
            }
            get { return base.Font; }
        }

        /// <summary>
        /// Draw - perform text with (or without) frame and close
        /// </summary>
        /// <param name="grfx">Graphics - where to draw</param>
        public void Draw(Graphics grfx) {
            if (Visible) {                              // visible case
                // A fully transparent back colour skips the fill and leaves whatever is already
                // drawn beneath. The close square and cross are drawn last, over the text.
                if (BackColor.A != 0)                   // not transparent background case
                    grfx.FillRectangle(BackBrush, RectAround);
                if (ShowFrame)                          // frame existence required
                    ControlPaint.DrawBorder3D(grfx, AreaRound, Border3DStyle.Sunken);
                Auxi_Drawing.Text(grfx, Text, Font, 0, Color, new PointF(Location.X+wAdd/3f, Location.Y+hAdd/2f), TextBasis.NW);
                // Close request drawing
                grfx.FillRectangle(brushClose, rcClose);
                PointF ptCenterClose = Auxi_Geometry.Middle(rcClose);
                // With the side of 24, dl is 24/3-1 = 7. Each stroke runs 7 pixels either side of
                // the centre and stays inside the square.
                float  xc = ptCenterClose.X, yc = ptCenterClose.Y, dl = fCloseSide/3-1;
                grfx.DrawLine(penCross, xc-dl, yc-dl, xc+dl, yc+dl);
                grfx.DrawLine(penCross, xc-dl, yc+dl, xc+dl, yc-dl);
            }
        }

        /// <summary>
        /// Overriding Cover definition method
        /// </summary>
        public override void DefineCover() {
            // Node 0 is the close square, frozen so it cannot be dragged, and it shows a hand
            // cursor. Node 1 is the whole area. MoveNode tests these indices, so their order must
            // not change.
            CoverNode[] cns = new CoverNode[2] { new CoverNode(0, rcClose, Behaviour.Frozen, Cursors.Hand), new CoverNode(1, RectAround) };
            cover = new Cover(cns);
        }

        /// <summary>
        /// Moving of the object - overriding
        /// </summary>
        /// <param name="dx">horisontal increment</param>
        /// <param name="dy">vertical increment</param>
        public override void Move(int dx, int dy) {
            // rcClose is computed only in CalcSizes, so it must shift here together with ptLT.
            // Otherwise the cross would stay behind when the panel moves.
            ptLT += new Size(dx, dy);
            rcClose.X += dx;
            rcClose.Y += dy;
        }

        /// <summary>
        /// Overriding the node movement method
        /// </summary>
        /// <param name="iNode">number of moving node</param>
        /// <param name="dx">horisontal increment</param>
        /// <param name="dy">vertical increment</param>
        /// <param name="ptMouse">screen mouse position</param>
        /// <param name="catcher">mouse button catcher</param>
        /// <returns>move possible flag</returns>
        public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher) {
            bool bMovable = false;
            // Only a left drag on node 1 moves the panel. Node 0 and every other button return
            // false.
            if (catcher == MouseButtons.Left) { // left button activity case
                if (iNode == 1) {               // only red close disregarded in this case
                    Move(dx, dy);
                    bMovable = true;
                }                               // left red close doesn't use this Move-function
                // no right button activity at all
            }
            return bMovable;
        }

        /// <summary>
        /// Into movable mover
        /// </summary>
        /// <param name="mover">Mover parent object to which this graphical object has to be put into</param>
        /// <param name="iPos">index in mover content where to insert</param>
        public void IntoMover(Mover mover, int iPos) {
            // Hidden panels never enter the mover. iPos may equal Count, which appends. Any other
            // index outside 0 to Count is ignored without notice.
            if (Visible && (0 <= iPos) && (iPos <= mover.Count))
                mover.Insert(iPos, this);
        }

        /// <summary>
        /// Parameters dialog
        /// </summary>
        /// <param name="formOwner">form - owner</param>
        /// <param name="moverRenew">mover renewing delegate</param>
        /// <param name="onChanged">parameters-changed event handler</param>
        /// <param name="strTitle">dialog form title</param>
        /// <param name="ptScreen">proposed dialog screen location</param>
        public void ParametersDialog(Form formOwner, Delegate_NoParams moverRenew, EventHandler onChanged, string strTitle, Point ptScreen) {
            // Opens a modeless form only when none is held. This method never assigns ParamsForm,
            // so the guard works only if the form itself sets it while open.
            if (ParamsForm == null) {                       // no opened settings form
                if (string.IsNullOrEmpty(strTitle))         // null (default) title case
                    strTitle = "Information area";
                Form_InfoOnRequestParams formparams = new Form_InfoOnRequestParams(this, strTitle, moverRenew, ptScreen);
                formparams.Owner = formOwner;               // parent form - owner
                if (onChanged != null)
                    formparams.Changed += new EventHandler(onChanged);
                formparams.Show();
            }
        }

        /// <summary>
        /// Parameters dialog (no title parameter, default used)
        /// </summary>
        /// <param name="formOwner">form - owner</param>
        /// <param name="moverRenew">mover renewing delegate</param>
        /// <param name="onChanged">parameters-changed event handler</param>
        /// <param name="ptScreen">proposed dialog screen location</param>
        public void ParametersDialog(Form formOwner, Delegate_NoParams moverRenew, EventHandler onChanged, Point ptScreen) {
            // Passing null selects the default title.
            ParametersDialog(formOwner, moverRenew, onChanged, null, ptScreen);
        }

        /// <summary>
        /// References to parameters-form data member
        /// </summary>
        public Form_InfoOnRequestParams ParamsForm {
            set { formParams = value; }
            get { return formParams; }
        }

        /// <summary>
        /// Closing of the parameters setting form
        /// </summary>
        public void CloseTuningForm() {
            // formParams is not cleared here.
            if (formParams != null)                             // parameters-form is opened
                formParams.Close();
        }

        /// <summary>
        /// From registry - creation of specified InfoOnRequest object
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="regkey">opened key for reading</param>
        /// <param name="name">reading sub key name (for this object)</param>
        /// <param name="bShow">show by request parameter instead of following from-registry parameter</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <returns>result InfoOnRequest object</returns>
        public static InfoOnRequest FromRegistry(Form frm, RegistryKey regkey, string name, bool bShow, Button btn, Delegate_NoParams moverRenew) {
            Text_Horizontal txthor = Text_Horizontal.FromRegistry(frm, regkey, name);   // basic (for InfoOnRequest) object
            if (txthor != null) {
                // The constructor copies the stored visibility, and bShow then overrides it.
                // Hiding also runs CloseTuningForm, which does nothing while no form is held.
                InfoOnRequest ior = new InfoOnRequest(frm, btn, moverRenew, txthor);
                if (ior != null)
                    ior.Visible = bShow;
                return ior;
            }
            return null;
        }

        /// <summary>
        /// From registry - creation of specified InfoOnRequest object
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="regkey">opened key for reading</param>
        /// <param name="name">reading sub key name (for this object)</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <returns>result InfoOnRequest object</returns>
        public static InfoOnRequest FromRegistry(Form frm, RegistryKey regkey, string name, Button btn, Delegate_NoParams moverRenew) {
            // The stored visibility is kept as read. The button and delegate are not part of the
            // stored record and always come from the caller.
            Text_Horizontal txthor = Text_Horizontal.FromRegistry(frm, regkey, name);   // basic (for InfoOnRequest) object
            if (txthor != null) {
                InfoOnRequest ior = new InfoOnRequest(frm, btn, moverRenew, txthor);
                return ior;
            }
            return null;
        }

        /// <summary>
        /// From file - creation of specified InfoOnRequest object
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="br">BinaryReader object instance</param>
        /// <param name="bShow">show by request parameter instead of following from-registry parameter</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <returns>result InfoOnRequest object</returns>
        public static InfoOnRequest FromFile(Form frm, BinaryReader br, bool bShow, Button btn, Delegate_NoParams moverRenew) {
            // Reads only the Text_Horizontal record; this class adds nothing to the stored format.
            // The stream ends at the same position as after reading a plain Text_Horizontal.
            Text_Horizontal txthor = Text_Horizontal.FromFile(frm, br);                 // basic (for InfoOnRequest) object
            if (txthor != null) {
                InfoOnRequest ior = new InfoOnRequest(frm, btn, moverRenew, txthor);
                if (ior != null)
                    ior.Visible = bShow;
                return ior;
            }
            return null;
        }

        /// <summary>
        /// From file - creation of specified InfoOnRequest object
        /// </summary>
        /// <param name="frm">form which this text placed on</param>
        /// <param name="br">BinaryReader object instance</param>
        /// <param name="btn">associated button</param>
        /// <param name="moverRenew">main mover renewing delegate</param>
        /// <returns>result InfoOnRequest object</returns>
        public static InfoOnRequest FromFile(Form frm, BinaryReader br, Button btn, Delegate_NoParams moverRenew) {
            Text_Horizontal txthor = Text_Horizontal.FromFile(frm, br);                 // basic (for InfoOnRequest) object
            if (txthor != null) {
                InfoOnRequest ior = new InfoOnRequest(frm, btn, moverRenew, txthor);
                return ior;
            }
            return null;
        }

        /// <summary>
        /// Read by CalcSizes, so a changed value takes effect only when sizes are next recomputed.
        /// </summary>
        private float fCloseSide = 24f;                     // size of "Close-request" object
        private RectangleF rcClose;                         // cross rectangle around it
        private Button btnQuestion;                         // parent button control - host
        private Delegate_NoParams RenewParentMover;         // parent mover renewing delegate
        private Form_InfoOnRequestParams formParams;        // parameters-setting form
        private SolidBrush brushClose = new SolidBrush(Color.OrangeRed); // rectangle background brush
        private Pen penCross = new Pen(Color.White, 3);     // cross pen
    }
}

/*
 * Keeps a text comment tied to a rectangle, so its anchor point follows the rectangle when the
 * rectangle moves or is resized. The link is a pair of coefficients, derived from the rectangle's
 * edges and the anchor's coordinates. Any change that moves the anchor itself recomputes them:
 * dragging, a new text basis, or SetParentRect. A change of rectangle through ParentRect does the
 * opposite and recomputes the anchor from the stored coefficients. The static readers load a plain
 * Comment_Adh through its own reader, then rebuild it around a given rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    public class Comment_ToRectangle : Comment_Adh
    {
        #region -----=== член-данные и собст-ва (приватные) ===-----
        // координаты прямоугольника, по отношению к которому триггер перемещается
        private RectangleF m_rcParent;

        // коэффициенты -- для вычисления места якорной точки при  изменении положения/размеров родительского прямоугольника
        private double m_xCoef, m_yCoef;
        #endregion

        private int m_version = 823;

        /// <summary>
        /// The coefficients come from the ptAnch argument and rc, so they describe where the
        /// requested anchor sits within the rectangle.
        /// </summary>
        public Comment_ToRectangle(Form frm, Mover mvr, RectangleF rc, PointF ptAnch, TextBasis basisAnchor,
                                    string txt, Font fnt, double ang_Deg, Color clr)
            : base(frm, mvr, ptAnch, basisAnchor, txt, fnt, ang_Deg, clr)
        {
            m_rcParent = rc;
            Auxi_Geometry.CoefficientsByLocation(m_rcParent, ptAnch, out m_xCoef, out m_yCoef);
        }
        /// <summary>
        /// Same as the main constructor, with the anchor basis fixed at TextBasis.M.
        /// </summary>
        public Comment_ToRectangle(Form frm, Mover mvr, RectangleF rc, PointF ptAnch,
                                    string txt, Font fnt, double ang_Deg, Color clr)
            : this(frm, mvr, rc, ptAnch, TextBasis.M, txt, fnt, ang_Deg, clr)
        { }
        /// <summary>
        /// Takes the font and foreground colour from the form, with no rotation.
        /// </summary>
        public Comment_ToRectangle(Form frm, Mover mvr, RectangleF rc, PointF ptAnch, TextBasis basisAnchor, string txt)
            : this(frm, mvr, rc, ptAnch, basisAnchor, txt, frm.Font, 0, frm.ForeColor) { }
        /// <summary>
        /// Converts a CommentToRect, using its Location as the anchor with basis M, then copies its
        /// flags, which the chained constructor does not set.
        /// </summary>
        public Comment_ToRectangle(Form frm, Mover mvr, RectangleF rc, CommentToRect cmntOld)
            : this(frm, mvr, rc, cmntOld.Location, TextBasis.M, cmntOld.Text, cmntOld.Font, cmntOld.Angle_Degree, cmntOld.Color)
        {
            this.Rotatable = cmntOld.Rotatable;     // копируем флаги из старого базиса
            this.ParentID = cmntOld.ParentID;
            this.Movable = cmntOld.Movable;
            Visible = cmntOld.Visible;
            VisibleAsMember = cmntOld.VisibleAsMember;
            TransparentForMover = cmntOld.TransparentForMover;
        }
        /// <summary>
        /// Copies anchor, basis, text, font, angle and colour from a Comment_Adh, but none of its
        /// flags, ParentID or ID.
        /// </summary>
        public Comment_ToRectangle(Form frm, Mover mvr, RectangleF rc, Comment_Adh cmnt_base)
            : this(frm, mvr, rc, cmnt_base.AnchorPoint, cmnt_base.TextBasis,
                    cmnt_base.Text, cmnt_base.Font, cmnt_base.Angle_Degree, cmnt_base.Color) { }

        // свойства для координат самого триггера, и прямоугольника, к которому он привязан
        public RectangleF ParentRect
        {
            get { return m_rcParent; }
            // Keeps the coefficients and moves the anchor, so the comment keeps the same relative
            // place inside the new rectangle.
            set
            {
                m_rcParent = value;
                AnchorPoint = Auxi_Geometry.LocationByCoefficients(m_rcParent, m_xCoef, m_yCoef);
            }
        }
        /// <summary>
        /// Unlike the ParentRect setter, the anchor stays where it is and the coefficients are
        /// recomputed for the new rectangle.
        /// </summary>
        public void SetParentRect(RectangleF rcNew)
        {       // просто присваиваем свойству ParentRect очередную прямоугольную область. Без пересчета точки привязки
            m_rcParent = rcNew;
            CoefficientsByLocation();
        }
        /// <summary>
        /// Derives each coefficient from one pair of rectangle edges and the matching anchor
        /// coordinate (Left/Right with X, Top/Bottom with Y). Call it after anything that moves the
        /// anchor, or the next parent change will put the anchor back at its old relative place.
        /// </summary>
        private void CoefficientsByLocation()       // метод для внутреннего использования:  пересчет выполняется при перемещении места базирования (в *т.ч.при смене лево/верх на центр и т.п.)
        {
            m_xCoef = Auxi_Geometry.CoefficientByCoor(m_rcParent.Left, m_rcParent.Right, AnchorPoint.X);
            m_yCoef = Auxi_Geometry.CoefficientByCoor(m_rcParent.Top, m_rcParent.Bottom, AnchorPoint.Y);
        }
        public double XCoefficient { get { return m_xCoef; } }
        public double YCoefficient { get { return m_yCoef; } }
        /// <summary>
        /// Sets the relative position directly and moves the anchor to match within the current
        /// rectangle.
        /// </summary>
        public void LocationByCoefficients(double xcoefNew, double ycoefNew)
        {
            m_xCoef = xcoefNew;
            m_yCoef = ycoefNew;
            AnchorPoint = Auxi_Geometry.LocationByCoefficients(m_rcParent, m_xCoef, m_yCoef);
        }

        /// <summary>
        /// Changing the basis can shift the anchor, so the coefficients are recomputed here.
        /// Because this hides the base property with new, setting TextBasis through a Comment_Adh
        /// reference skips that step.
        /// </summary>
        new public TextBasis TextBasis
        {
            get { return base.TextBasis; }
            set
            {
                base.TextBasis = value;
                CoefficientsByLocation();
            }
        }

        /// <summary>
        /// After a drag, the new anchor position becomes the stored relative position.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            base.Move(dx, dy);
            CoefficientsByLocation();
        }

        /// <summary>
        /// Restores the comment from the registry through Comment_Adh's reader and attaches it to
        /// rc, with its anchor taken as the saved absolute point. The ID is not copied, and any
        /// exception, or a null from the base reader, gives null.
        /// </summary>
        public static Comment_ToRectangle FromRegistry(Form frm, Mover mvr, RectangleF rc,
                                                            Microsoft.Win32.RegistryKey regkey, string strAdd)
        {
            try
            {
                Comment_Adh cmt_old = Comment_Adh.FromRegistry(frm, mvr, regkey, strAdd);
                if (cmt_old != null)
                {
                    Comment_ToRectangle cmt_new =
                        new Comment_ToRectangle(frm, mvr, rc, cmt_old.AnchorPoint, cmt_old.TextBasis,
                            cmt_old.Text, cmt_old.Font, cmt_old.Angle_Degree, cmt_old.Color);
                    // The constructor does not set these values, so they are copied one by one
                    // from the loaded comment.
                    cmt_new.ParentID = cmt_old.ParentID;
                    cmt_new.Alignment = cmt_old.Alignment;

                    cmt_new.Rotatable = cmt_old.Rotatable;
                    cmt_new.Movable = cmt_old.Movable;
                    cmt_new.Visible = cmt_old.Visible;
                    cmt_new.VisibleAsMember = cmt_old.VisibleAsMember;
                    cmt_new.TransparentForMover = cmt_old.TransparentForMover;

                    return cmt_new;
                }
                return null;
            }
            catch
            {       
                return null;
            }
        }

        /// <summary>
        /// Same as FromRegistry, but reads the comment from a binary stream. The stored ID is kept
        /// only when bRestoreID is true.
        /// </summary>
        public static Comment_ToRectangle FromFile(Form frm, Mover mvr, RectangleF rc, System.IO.BinaryReader br,
                                                                                    bool bRestoreID)
        {
            try
            {
                Comment_Adh cmt_old = Comment_Adh.FromFile(frm, mvr, br);
                if (cmt_old != null)
                {
                    Comment_ToRectangle cmt_new =
                        new Comment_ToRectangle(frm, mvr, rc, cmt_old.AnchorPoint, cmt_old.TextBasis,
                            cmt_old.Text, cmt_old.Font, cmt_old.Angle_Degree, cmt_old.Color);
                    cmt_new.ParentID = cmt_old.ParentID;
                    cmt_new.Alignment = cmt_old.Alignment;

                    cmt_new.Rotatable = cmt_old.Rotatable;
                    cmt_new.Movable = cmt_old.Movable;
                    cmt_new.Visible = cmt_old.Visible;
                    cmt_new.VisibleAsMember = cmt_old.VisibleAsMember;
                    cmt_new.TransparentForMover = cmt_old.TransparentForMover;
                    
                    if (bRestoreID) cmt_new.ID = cmt_old.ID;       // подготавливаем к ремонтному использованию

                    return cmt_new;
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

/*
 * Wraps one of five kinds of movable item behind one interface, so callers can treat them alike: a
 * solitary control, a commented control, its LTP variant, a dominant control with subordinates, or
 * a nested elastic group. Each constructor picks the kind and records it in elemtype. It also
 * copies the item's movability and mover transparency, and counts the controls the item holds.
 * Every later member switches on elemtype and forwards to the one field that the constructor
 * filled. Movable, TransparentForMover and ParentID are cached here and pushed down when set.
 * Visibility, ID, bounds and fonts are read live from the wrapped item.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace MoveGraphLibrary
{
    public class ElasticGroupElement
    {
        /// <summary>
        /// Parent identifier, 0 until ParentID is set; it is kept here and also forwarded to the
        /// wrapped item.
        /// </summary>
        private long idParent = 0;
        private bool bMovable;
        private bool bTransparentForMover;

        /// <summary>
        /// Chooses which of the five item fields below is filled; only that one is non-null, so
        /// every switch must test the same kind.
        /// </summary>
        private ElementType_ElasticGroup elemtype;

        /// <summary>
        /// Fixed at construction: 1 for the single-control kinds, 1 plus the subordinate count for
        /// a dominant control, and the group's own count for a group. Nothing in this class updates
        /// it later.
        /// </summary>
        private int nControls;

        private SolitaryControl solctrl;
        private CommentedControl comctrl;
        private CommentedControlLTP comctrlLTP;
        private DominantControl domctrl;
        private ElasticGroup m_group;

        /********************************************************************************/
        public ElasticGroupElement(SolitaryControl elem)
        {
            // Kind, movability and transparency are copied from the item, so the cached fields
            // start in step with it.
            this.elemtype = ElementType_ElasticGroup.SolitaryControl;
            this.bMovable = elem.Movable;
            this.bTransparentForMover = elem.TransparentForMover;

            this.solctrl = elem;
            this.nControls = 1;
        }

        /// <summary>
        /// Wraps a bare control in a new SolitaryControl and reuses the SolitaryControl
        /// constructor.
        /// </summary>
        public ElasticGroupElement(System.Windows.Forms.Control ctrl) : this(new SolitaryControl(ctrl)) { }

        /// <summary>
        /// Same as the overload above, but passes the Resizing setting on to the new
        /// SolitaryControl.
        /// </summary>
        public ElasticGroupElement(System.Windows.Forms.Control ctrl, Resizing resize) : this(new SolitaryControl(ctrl, resize)) { }

        public ElasticGroupElement(CommentedControl elem)
        {
            this.elemtype = ElementType_ElasticGroup.CommentedControl;
            this.bMovable = elem.Movable;
            this.bTransparentForMover = elem.TransparentForMover;
            this.comctrl = elem;
            this.nControls = 1;
        }

        public ElasticGroupElement(CommentedControlLTP elem)
        {
            this.elemtype = ElementType_ElasticGroup.CommentedControlLTP;
            this.bMovable = elem.Movable;
            this.bTransparentForMover = elem.TransparentForMover;
            this.comctrlLTP = elem;
            this.nControls = 1;
        }

        public ElasticGroupElement(DominantControl elem)
        {
            this.elemtype = ElementType_ElasticGroup.DominantControl;
            // The cached flags come from the dominant control itself, not from its subordinates.
            this.bMovable = elem.Movable;
            this.bTransparentForMover = elem.TransparentForMover;

            this.domctrl = elem;
            // A dominant control counts itself plus its subordinates; for example, 3 subordinates
            // give 4.
            this.nControls = 1 + this.domctrl.Subordinates.Count;
        }

        public ElasticGroupElement(ElasticGroup elem)
        {
            this.elemtype = ElementType_ElasticGroup.Group;
            // Movability and transparency are read from the group as a whole.
            this.bMovable = elem.Movable;
            this.bTransparentForMover = elem.TransparentForMover;

            this.m_group = elem;
            // Takes the group's ControlsNumber as it stands at this moment.
            this.nControls = elem.ControlsNumber;
        }

        /// <summary>
        /// The CommentedControl[] overloads build a new ElasticGroup on the form and wrap it
        /// through the ElasticGroup constructor above.
        /// </summary>
        public ElasticGroupElement(Form frm, CommentedControl[] ccs, int[] framespaces, string str)
            : this(new ElasticGroup(frm, ccs, framespaces, str))
        { }

        /// <summary>
        /// A single space becomes four equal frame spaces; for example, 8 gives {8, 8, 8, 8}.
        /// </summary>
        public ElasticGroupElement(Form frm, CommentedControl[] ccs, int space, string str)
            : this(new ElasticGroup(frm, ccs, new int[4] { space, space, space, space }, str))
        { }

        /// <summary>
        /// Without a title, null is passed to ElasticGroup as the title string.
        /// </summary>
        public ElasticGroupElement(Form frm, CommentedControl[] ccs, int[] framespaces)
            : this(new ElasticGroup(frm, ccs, framespaces, null))
        { }

        public ElasticGroupElement(Form frm, CommentedControl[] ccs, int space)
            : this(new ElasticGroup(frm, ccs, new int[4] { space, space, space, space }, null))
        { }

        /// <summary>
        /// Without frame spaces, these overloads fall back to {10, 6, 10, 10}.
        /// </summary>
        public ElasticGroupElement(Form frm, CommentedControl[] ccs, string str)
            : this(new ElasticGroup(frm, ccs, new int[4] { 10, 6, 10, 10 }, str))
        { }

        public ElasticGroupElement(Form frm, CommentedControl[] ccs)
            : this(new ElasticGroup(frm, ccs, new int[4] { 10, 6, 10, 10 }, null))
        { }


        /// <summary>
        /// The Control[] overloads pass a single space, or no spacing at all, straight to
        /// ElasticGroup's own overloads, so any defaults there come from ElasticGroup and not from
        /// the values used above.
        /// </summary>
        public ElasticGroupElement(Form frm, Control[] ctrls, int[] framespaces, string str)
            : this(new ElasticGroup(frm, ctrls, framespaces, str))
        { }

        public ElasticGroupElement(Form frm, Control[] ctrls, int space, string str)
            : this(new ElasticGroup(frm, ctrls, space, str))
        { }

        public ElasticGroupElement(Form frm, Control[] ctrls, int[] framespaces)
            : this(new ElasticGroup(frm, ctrls, framespaces, null))
        { }

        public ElasticGroupElement(Form frm, Control[] ctrls, int space)
            : this(new ElasticGroup(frm, ctrls, space, null))
        { }

        public ElasticGroupElement(Form frm, Control[] ctrls, string str)
            : this(new ElasticGroup(frm, ctrls, str))
        { }

        public ElasticGroupElement(Form frm, Control[] ctrls)
            : this(new ElasticGroup(frm, ctrls))
        { }



        /// <summary>
        /// Setting stores the value locally and forwards it to whichever item is wrapped, so both
        /// report the same parent.
        /// </summary>
        public long ParentID
        {
            get
            {
                return this.idParent;
            }
            set
            {
                this.idParent = value;

                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl:
                        this.solctrl.ParentID = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControl:
                        this.comctrl.ParentID = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControlLTP:
                        this.comctrlLTP.ParentID = value;
                        break;

                    case ElementType_ElasticGroup.DominantControl:
                        this.domctrl.ParentID = value;
                        break;

                    case ElementType_ElasticGroup.Group:
                        this.m_group.ParentID = value;
                        break;
                }

            }
        }

        public bool Visible
        {
            get
            {
                // The default branch serves the Group kind, since elemtype always holds one of the
                // five values a constructor sets.
                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl: return this.solctrl.Visible;
                    case ElementType_ElasticGroup.CommentedControl: return this.comctrl.Visible;
                    case ElementType_ElasticGroup.CommentedControlLTP: return this.comctrlLTP.Visible;
                    case ElementType_ElasticGroup.DominantControl: return this.domctrl.Visible;
                    default: return this.m_group.Visible;
                }
            }
            set
            {
                // Unlike the getter, the setter names Group explicitly; a kind that matches no
                // case changes nothing.
                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl:
                        this.solctrl.Visible = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControl:
                        this.comctrl.Visible = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControlLTP:
                        this.comctrlLTP.Visible = value;
                        break;

                    case ElementType_ElasticGroup.DominantControl:
                        this.domctrl.Visible = value;
                        break;

                    case ElementType_ElasticGroup.Group:
                        this.m_group.Visible = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Visibility as a member of an enclosing group, forwarded like Visible; the getter's
        /// default branch again covers the Group kind.
        /// </summary>
        public bool VisibleAsMember
        {
            get
            {
                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl:
                        return this.solctrl.VisibleAsMember;

                    case ElementType_ElasticGroup.CommentedControl:
                        return this.comctrl.VisibleAsMember;

                    case ElementType_ElasticGroup.CommentedControlLTP:
                        return this.comctrlLTP.VisibleAsMember;

                    case ElementType_ElasticGroup.DominantControl:
                        return this.domctrl.VisibleAsMember;

                    default:
                        return this.m_group.VisibleAsMember;
                }
            }
            set
            {
                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl:
                        this.solctrl.VisibleAsMember = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControl:
                        this.comctrl.VisibleAsMember = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControlLTP:
                        this.comctrlLTP.VisibleAsMember = value;
                        break;

                    case ElementType_ElasticGroup.DominantControl:
                        this.domctrl.VisibleAsMember = value;
                        break;

                    case ElementType_ElasticGroup.Group:
                        this.m_group.VisibleAsMember = value;
                        break;
                }
            }
        }

        /// <summary>
        /// The single-control kinds get both visibility flags set to true here. Dominant controls
        /// and groups use their own VisibleAll, so what they hold is handled by them.
        /// </summary>
        public void VisibleAll()
        {
            switch (this.elemtype)
            {
                case ElementType_ElasticGroup.SolitaryControl:
                    this.solctrl.Visible = true;
                    this.solctrl.VisibleAsMember = true;
                    break;

                case ElementType_ElasticGroup.CommentedControl:
                    this.comctrl.Visible = true;
                    this.comctrl.VisibleAsMember = true;
                    break;

                case ElementType_ElasticGroup.CommentedControlLTP:
                    this.comctrlLTP.Visible = true;
                    this.comctrlLTP.VisibleAsMember = true;
                    break;

                case ElementType_ElasticGroup.DominantControl:
                    this.domctrl.VisibleAll();
                    break;

                case ElementType_ElasticGroup.Group:
                    this.m_group.VisibleAll();
                    break;
            }
        }
        /// <summary>
        /// True only when the item and everything it contains are shown. A dominant control also
        /// needs every subordinate visible; for example, 3 subordinates with 2 visible give false.
        /// </summary>
        public bool AllVisibleInside
        {
            get
            {
                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl: return this.solctrl.Visible && this.solctrl.VisibleAsMember;
                    case ElementType_ElasticGroup.CommentedControl: return this.comctrl.Visible && this.comctrl.VisibleAsMember;
                    case ElementType_ElasticGroup.CommentedControlLTP: return this.comctrlLTP.Visible && this.comctrlLTP.VisibleAsMember;
                    case ElementType_ElasticGroup.DominantControl: return this.domctrl.Visible && this.domctrl.VisibleAsMember && this.domctrl.Subordinates.Count == this.domctrl.VisibleSubordinates;
                    // The last check goes through the Group accessor, which returns m_group
                    // because the kind is Group in this branch.
                    default: return this.m_group.Visible && this.m_group.VisibleAsMember && this.Group.AllVisibleInside;
                }
            }
        }

        /// <summary>
        /// The getter returns the cached value without asking the item. For a group, the setter
        /// assigns MovableWithoutSpreadInside rather than Movable.
        /// </summary>
        public bool Movable
        {
            get
            {
                return this.bMovable;
            }
            set
            {
                this.bMovable = value;

                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl:
                        this.solctrl.Movable = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControl:
                        this.comctrl.Movable = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControlLTP:
                        this.comctrlLTP.Movable = value;
                        break;

                    case ElementType_ElasticGroup.DominantControl:
                        this.domctrl.Movable = value;
                        break;

                    case ElementType_ElasticGroup.Group:
                        this.m_group.MovableWithoutSpreadInside = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Cached like Movable and forwarded on set, using each item's plain TransparentForMover
        /// property.
        /// </summary>
        public bool TransparentForMover
        {
            get
            {
                return this.bTransparentForMover;
            }
            set
            {
                this.bTransparentForMover = value;

                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl:
                        this.solctrl.TransparentForMover = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControl:
                        this.comctrl.TransparentForMover = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControlLTP:
                        this.comctrlLTP.TransparentForMover = value;
                        break;

                    case ElementType_ElasticGroup.DominantControl:
                        this.domctrl.TransparentForMover = value;
                        break;

                    case ElementType_ElasticGroup.Group:
                        this.m_group.TransparentForMover = value;
                        break;
                }
            }
        }
        /// <summary>
        /// Write-only. Commented controls, dominant controls and groups receive their
        /// TransparentForMover_Entirely property, while solitary and LTP controls receive plain
        /// TransparentForMover. The cached flag changes too, so reading TransparentForMover
        /// reflects the new value.
        /// </summary>
        public bool TransparentForMover_Entirely
        {
            set
            {
                this.bTransparentForMover = value;

                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl:
                        this.solctrl.TransparentForMover = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControl:
                        this.comctrl.TransparentForMover_Entirely = value;
                        break;

                    case ElementType_ElasticGroup.CommentedControlLTP:
                        this.comctrlLTP.TransparentForMover = value;
                        break;

                    case ElementType_ElasticGroup.DominantControl:
                        this.domctrl.TransparentForMover_Entirely = value;
                        break;

                    case ElementType_ElasticGroup.Group:
                        this.m_group.TransparentForMover_Entirely = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Only groups have tuning forms here, and inner forms are closed before the group's own;
        /// other kinds do nothing.
        /// </summary>
        public void CloseAllTuningForms()
        {
            if (this.elemtype == ElementType_ElasticGroup.Group)
            {
                this.m_group.CloseInnerTuningForms();
                this.m_group.CloseTuningForm();
            }
        }

        // read only
        public ElementType_ElasticGroup ElementType
        {
            // Set only by the constructor; there is no setter.
            get
            {
                return this.elemtype;
            }
        }

        public int ControlsNumber
        {
            get
            {
                // The count captured at construction; see nControls.
                return this.nControls;
            }
        }

        /// <summary>
        /// Each typed accessor returns its item only when the kind matches and null otherwise, so a
        /// null check tells the caller the kind.
        /// </summary>
        public SolitaryControl SolitaryControl
        {
            get
            {
                if (this.elemtype == ElementType_ElasticGroup.SolitaryControl)
                {
                    return this.solctrl;
                }
                return null;
            }
        }

        public CommentedControl CommentedControl
        {
            get
            {
                if (this.elemtype == ElementType_ElasticGroup.CommentedControl)
                {
                    return this.comctrl;
                }
                return null;
            }
        }

        public CommentedControlLTP CommentedControlLTP
        {
            get
            {
                if (this.elemtype == ElementType_ElasticGroup.CommentedControlLTP)
                {
                    return this.comctrlLTP;
                }
                return null;
            }
        }

        public DominantControl DominantControl
        {
            get
            {
                if (this.elemtype == ElementType_ElasticGroup.DominantControl)
                {
                    return this.domctrl;
                }
                return null;
            }
        }

        public ElasticGroup Group
        {
            get
            {
                if (this.elemtype == ElementType_ElasticGroup.Group)
                {
                    return this.m_group;
                }
                else
                {
                    return null;
                }
            }

        }

        /// <summary>
        /// Only the commented kinds have text: the plain kind reads CommentText, the LTP kind reads
        /// Comment, and every other kind returns null.
        /// </summary>
        public string Comment
        {
            get
            {
                if (this.elemtype == ElementType_ElasticGroup.CommentedControl)
                {
                    return this.comctrl.CommentText;
                }
                if (this.elemtype == ElementType_ElasticGroup.CommentedControlLTP)
                {
                    return this.comctrlLTP.Comment;
                }

                return null;
            }
            set
            {
                // Null or empty text is ignored, as is any value for kinds without a comment, so a
                // comment cannot be cleared through this property.
                if (!string.IsNullOrEmpty(value))
                {
                    if (this.elemtype == ElementType_ElasticGroup.CommentedControl)
                    {
                        this.comctrl.CommentText = value;
                    }
                    else if (this.elemtype == ElementType_ElasticGroup.CommentedControlLTP)
                    {
                        this.comctrlLTP.Comment = value;
                    }
                }
            }
        }

        public List<Control> Controls
        {
            get
            {
                // A new list is built on each read, so changing it does not change the element.
                List<Control> lstControls = new List<Control>();

                switch (this.elemtype)
                {
                    case ElementType_ElasticGroup.SolitaryControl:
                        // Each single-control kind contributes exactly one control.
                        lstControls.Add(this.solctrl.Control);
                        break;

                    case ElementType_ElasticGroup.CommentedControl:
                        lstControls.Add(this.comctrl.Control);
                        break;

                    case ElementType_ElasticGroup.CommentedControlLTP:
                        lstControls.Add(this.comctrlLTP.Control);
                        break;

                    case ElementType_ElasticGroup.DominantControl:
                        // The dominant control comes first, then its subordinates in index order.
                        lstControls.Add(this.domctrl.Control);
                        for (int iSub = 0; iSub < this.domctrl.Subordinates.Count; iSub++)
                        {
                            lstControls.Add(this.domctrl.Subordinates[iSub].Control);
                        }
                        break;

                    case ElementType_ElasticGroup.Group:
                        // For a group, its controls are appended in the order the group returns
                        // them.
                        lstControls.AddRange(this.m_group.Controls);
                        break;
                }
                return lstControls;
            }
        }

        // read only

        public long ID
        {
            // The ID comes from the wrapped item; the final else branch serves the Group kind.
            get
            {
                if (this.elemtype == ElementType_ElasticGroup.SolitaryControl)
                {
                    return this.solctrl.ID;
                }

                if (this.elemtype == ElementType_ElasticGroup.CommentedControl)
                {
                    return this.comctrl.ID;
                }

                if (this.elemtype == ElementType_ElasticGroup.CommentedControlLTP)
                {
                    return this.comctrlLTP.ID;
                }

                if (this.elemtype == ElementType_ElasticGroup.DominantControl)
                {
                    return this.domctrl.ID;
                }
                else
                {
                    return this.m_group.ID;
                }
            }
        }

        public RectangleF Bounds
        {
            get
            {
                // The wrapped item's RectAround; a dominant control's rectangle is cast to
                // RectangleF, and other kinds' values are returned as given.
                if (this.elemtype == ElementType_ElasticGroup.SolitaryControl)
                {
                    return this.solctrl.RectAround;
                }

                if (this.elemtype == ElementType_ElasticGroup.CommentedControl)
                {
                    return this.comctrl.RectAround;
                }

                if (this.elemtype == ElementType_ElasticGroup.CommentedControlLTP)
                {
                    return this.comctrlLTP.RectAround;
                }

                if (this.elemtype == ElementType_ElasticGroup.DominantControl)
                {
                    return (RectangleF)this.domctrl.RectAround;
                }
                else
                {
                    return this.m_group.RectAround;
                }
            }
        }

        public Font Font
        {
            get
            {
                // A solitary control reports its inner control's font, and the commented kinds
                // report ControlFont.
                if (this.elemtype == ElementType_ElasticGroup.SolitaryControl) return this.solctrl.Control.Font;
                if (this.elemtype == ElementType_ElasticGroup.CommentedControl) return this.comctrl.ControlFont;
                if (this.elemtype == ElementType_ElasticGroup.CommentedControlLTP) return this.comctrlLTP.ControlFont;
                if (this.elemtype == ElementType_ElasticGroup.DominantControl) return this.domctrl.Font;
                // Any kind not matched above is a group, and its TitleFont is reported; the setter
                // below assigns the group's Font instead.
                return this.m_group.TitleFont;
            }
            set
            {
                if (this.elemtype == ElementType_ElasticGroup.SolitaryControl)
                {
                    this.solctrl.Font = value;
                }
                else if (this.elemtype == ElementType_ElasticGroup.CommentedControl)
                {
                    this.comctrl.Font = value;
                }
                else if (this.elemtype == ElementType_ElasticGroup.CommentedControlLTP)
                {
                    this.comctrlLTP.Font = value;
                }
                else if (this.elemtype == ElementType_ElasticGroup.DominantControl)
                {
                    // A dominant control receives the font for itself and, in a separate step, for
                    // its subordinates.
                    this.domctrl.Font = value;
                    this.domctrl.SubordinatesFont = value;
                }
                else
                {
                    this.m_group.Font = value;
                }
            }
        }
        public Color CommentsColor
        {
            set
            {
                // Write-only. The plain commented control changes the colour of its Comment
                // object, and solitary and dominant controls ignore the value.
                if (this.elemtype == ElementType_ElasticGroup.CommentedControl)
                {
                    this.comctrl.Comment.Color = value;
                }
                else if (this.elemtype == ElementType_ElasticGroup.CommentedControlLTP)
                {
                    this.comctrlLTP.CommentColor = value;
                }
                else if (this.elemtype == ElementType_ElasticGroup.Group)
                {
                    this.m_group.CommentsColor = value;
                }
            }
        }
        public Color BackColor
        {
            set
            {
                // Only a group has a settable background colour here; other kinds ignore the
                // value.
                if (this.elemtype == ElementType_ElasticGroup.Group)
                {
                    this.m_group.BackColor = value;
                }
            }
        }

        public void Draw(Graphics grfx)
        {
            // Each kind returns after drawing. A dominant control draws nothing in this method,
            // and the solitary control is the fall-through case.
            if (this.elemtype == ElementType_ElasticGroup.CommentedControl) { this.comctrl.Draw(grfx); return; }
            if (this.elemtype == ElementType_ElasticGroup.CommentedControlLTP) { this.comctrlLTP.Draw(grfx); return; }
            if (this.elemtype == ElementType_ElasticGroup.Group) { this.m_group.Draw(grfx); return; }
            if (this.elemtype == ElementType_ElasticGroup.DominantControl) { return; }
            this.solctrl.Draw(grfx);
        }

        public void Move(int dx, int dy)
        {
            // Forwards the shift (dx, dy) to the wrapped item.
            switch (this.elemtype)
            {
                case ElementType_ElasticGroup.SolitaryControl:
                    this.solctrl.Move(dx, dy);
                    break;

                case ElementType_ElasticGroup.CommentedControl:
                    this.comctrl.Move(dx, dy);
                    break;

                case ElementType_ElasticGroup.CommentedControlLTP:
                    this.comctrlLTP.Move(dx, dy);
                    break;

                case ElementType_ElasticGroup.DominantControl:
                    this.domctrl.Move(dx, dy);
                    break;

                case ElementType_ElasticGroup.Group:
                    this.m_group.Move(dx, dy);
                    break;
            }
        }

        public void IntoMover(Mover mover, int iPos)
        {
            // Positions from 0 to mover.Count inclusive are accepted, where Count means append.
            // For example, with 5 objects, 5 adds at the end and 6 is ignored.
            if (iPos < 0 || mover.Count < iPos) { return; }
            switch (this.elemtype)
            {
                case ElementType_ElasticGroup.SolitaryControl:
                    // A solitary control is inserted directly as one object; the other kinds place
                    // themselves through their own IntoMover.
                    mover.Insert(iPos, this.solctrl);
                    break;

                case ElementType_ElasticGroup.CommentedControl:
                    this.comctrl.IntoMover(mover, iPos);
                    break;

                case ElementType_ElasticGroup.CommentedControlLTP:
                    this.comctrlLTP.IntoMover(mover, iPos);
                    break;

                case ElementType_ElasticGroup.DominantControl:
                    this.domctrl.IntoMover(mover, iPos);
                    break;

                case ElementType_ElasticGroup.Group:
                    this.m_group.IntoMover(mover, iPos);
                    break;
            }
        }

        public void Update()
        {
            // Only groups are updated; other kinds ignore the call.
            if (this.elemtype == ElementType_ElasticGroup.Group)
            {
                this.m_group.Update();
            }
        }
    }
}

/*
 * Pairs a ResizableRectangle with a CommentToRect and keeps the comment anchored to the rectangle.
 * The rectangle's change callback is routed through CombinedChangeMethod. That method first copies
 * the rectangle's current bounds into the comment's ParentRect, then calls the caller's own
 * callback. Moving, drawing, registering in a Mover and saving to the registry or a binary stream
 * are all applied to both parts. Both storage paths handle the rectangle first and the comment
 * second.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary {
    /// <summary>
    /// Owns the rectangle's ChangeMethod: every constructor replaces it with CombinedChangeMethod.
    /// </summary>
    public class ResizableRectangleWithComment {
        private ResizableRectangle rsRect;
        private CommentToRect m_comment;
        /// <summary>
        /// The caller's change callback; it may be null, in which case only the comment is
        /// resynced.
        /// </summary>
        private Delegate_NoParams auxiChange;
        // =========================================================================
        // Constructors
        // =========================================================================
        public ResizableRectangleWithComment(Form frm, RectangleF rect, 
            SizeF sizeMin, SizeF sizeMax, Delegate_Draw drawmethod, Delegate_NoParams changemethod,
            double xCoef, double yCoef, string txt, Font fntCmnt, double angDeg, Color clrCmnt) {
                // The rectangle is built first because the comment needs its bounds as the initial
                // parent rectangle.
                auxiChange = changemethod;
                rsRect = new ResizableRectangle(rect,sizeMin,sizeMax,drawmethod,CombinedChangeMethod);
                m_comment = new CommentToRect(frm,rsRect.Rectangle,xCoef,yCoef,txt,fntCmnt,angDeg,clrCmnt);
        } // ctor-1

        public ResizableRectangleWithComment(Form frm, ResizableRectangle rr, Delegate_NoParams changemethod,
            double xCoef, double yCoef, string txt, Font fntCmnt, double angDeg, Color clrCmnt) { 
                auxiChange = changemethod;
                rsRect = rr;
                m_comment = new CommentToRect(frm, rsRect.Rectangle, xCoef, yCoef, txt, fntCmnt, angDeg, clrCmnt);
                // Overwrites any ChangeMethod already set on rr; the caller's callback survives
                // only through auxiChange.
                rsRect.ChangeMethod = CombinedChangeMethod;
        } // ctor-2

        public ResizableRectangleWithComment(Form frm, ResizableRectangle rr, Delegate_NoParams changemethod,
             CommentToRect cmnt) {
                 auxiChange = changemethod;
                rsRect = rr;
                m_comment = cmnt;
                rsRect.ChangeMethod = CombinedChangeMethod;
        } // ctor-3

        // =========================================================================
        private void CombinedChangeMethod() {
            // Copying the bounds before the caller's callback runs means that callback already
            // sees the comment positioned against the new rectangle.
            m_comment.ParentRect = rsRect.Rectangle;
            if (auxiChange != null) auxiChange();
        } // CombinedChangeMethod()

        // =========================================================================
        // Properties
        // =========================================================================
        public ResizableRectangle ResizableRectangle {
            get { return rsRect; }
        }

        // ---------------------------------------------------------------------
        public CommentToRect Comment {
            get { return m_comment; }
        }
        
        // ---------------------------------------------------------------------
        public RectangleF RectAround {
            // The overall bounds are the union of both parts, so a comment placed outside the
            // rectangle enlarges them.
            get { return RectangleF.Union(rsRect.RectAround, m_comment.RectAround); }
        }

        // ---------------------------------------------------------------------
        public PointF Location {
            get { return this.RectAround.Location; }
            set {
                PointF ptNow = RectangleF.Union(rsRect.RectAround, m_comment.RectAround).Location;
                // The offset is rounded to whole pixels because Move takes ints. For example, a
                // target X of 100.6 and a current X of 90 give dx = 11, so the result may differ
                // from value by up to half a pixel.
                int dx = Convert.ToInt32(value.X - ptNow.X);
                int dy = Convert.ToInt32(value.Y - ptNow.Y);
                rsRect.Move(dx, dy);
                m_comment.Move(dx, dy);
                // Resyncs the parent bounds after both moves, since Move on the rectangle is
                // called directly here.
                m_comment.ParentRect = rsRect.Rectangle;
            }
        }


        // =========================================================================
        public void Draw(Graphics grfx) {
            // The comment is drawn second, so it appears over the rectangle where they overlap.
            rsRect.Draw(grfx);
            m_comment.Draw(grfx);
        } // Draw(Graphics)

        // =========================================================================
        public void IntoMover(Mover mvr, int iPos) {
            // Allows iPos values from 0 up to Count, the last meaning append; any other value adds
            // nothing.
            if (iPos < 0 || mvr.Count < iPos) return;
            mvr.Insert(iPos, rsRect);
            // Inserting at the same index pushes the rectangle to iPos+1, so a visible comment
            // precedes it in the Mover; a hidden comment is not registered at all.
            if ( m_comment.Visible ) mvr.Insert(iPos, m_comment);
        } // IntoMover(Mover, int)

        // =========================================================================
        public void IntoRegistry(RegistryKey regkey, string name) {
            try {
                // The name suffixes must match those used in FromRegistry.
                rsRect.IntoRegistry(regkey, name + "_ResRect");
                m_comment.IntoRegistry(regkey, name + "_CmntToRect");
            }
            catch { }
        } // IntoRegistry(RegistryKey, string)

        public static ResizableRectangleWithComment FromRegistry(
            Form frm, RegistryKey regkey, string name, Delegate_Draw drawmethod, Delegate_NoParams changemethod) {
            try {
                ResizableRectangleWithComment result = null;
                ResizableRectangle rrectAux = ResizableRectangle.FromRegistry(
                    regkey, name + "_ResRect", drawmethod, changemethod);
                CommentToRect cmntAux
                    = CommentToRect.FromRegistry(frm, rrectAux.Rectangle, regkey, name + "_CmntToRect");
                if ( rrectAux != null && cmntAux != null) 
                    result = new ResizableRectangleWithComment(
                        frm, rrectAux, changemethod, cmntAux);

                return result;
            }
            catch { return null; }
        } // FromRegistry(Form, RegistryKey, string, 2 x delegate)

        // =========================================================================
        public void IntoFile(BinaryWriter bw) {
            try {
                // The order is fixed: FromFile reads the rectangle first and then the comment from
                // the same stream.
                rsRect.IntoFile(bw);
                m_comment.IntoFile(bw);
            }
            catch { }
        } // IntoFile(BinaryWriter)

        public static ResizableRectangleWithComment FromFile(
            Form frm, BinaryReader br, Delegate_Draw drawmethod, Delegate_NoParams changemethod) {
            try {
                ResizableRectangleWithComment result = null;
                ResizableRectangle rrectAux = ResizableRectangle.FromFile(
                    br, drawmethod, changemethod);
                CommentToRect cmntAux 
                    = CommentToRect.FromFile(frm, rrectAux.Rectangle, br);
                if (rrectAux!=null && cmntAux != null)
                    result = new ResizableRectangleWithComment(
                        frm, rrectAux, changemethod, cmntAux);

                return result;
            }
            catch { return null; }
        } // FromFile(Form, BinaryReader, 2 x delegate)

    } // class ResizableRectangleWithComment
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Universal single-node drawing-button.
	/// </summary>
	public class Button_Drawing_Uni : Button_Uni
	{
		//Input-output file/registry attributes:
		private const string nameMain = "Button_Drawing_Uni_";
		/// <summary>
		/// IntoRegistry and IntoFile write this number first, but FromRegistry and FromFile compare
		/// against the literal 823. The field and those two checks must change together, or saved
		/// data stops loading.
		/// </summary>
		private int m_version        = 823;

		private Delegate_DrawInRect m_draw;

		/// <summary>
		/// Constructor.
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit):
			base (frm, mvr, rc, rc_limit)
		{
			m_draw = drawmethod;
		} 

		/// <summary>
		/// Constructor (without limitation area)
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod):
			base (frm, mvr, rc)
		{
			m_draw = drawmethod;
		}

		/// <summary>
		/// Constructor with Comment customization (with limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit,
			PointF pt, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr):
			this (frm, mvr, rc, drawmethod, rc_limit)
		{
			SetComment (pt, basis_txt, txt, fnt, ang_Deg, clr);
		}

		/// <summary>
		/// Constructor with short call of Comment customization (with limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit,
			PointF pt, TextBasis basis_txt, string txt):
			this (frm, mvr, rc, drawmethod, rc_limit, pt, basis_txt, txt, frm.Font, 0, frm.ForeColor)
		{}
		

		/// <summary>
		/// Constructor with Comment customization (with limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit,
			double xcoef, double ycoef, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr):
			this (frm, mvr, rc, drawmethod, rc_limit)
		{
			SetComment (xcoef, ycoef, basis_txt, txt, fnt, ang_Deg, clr);
		}

		/// <summary>
		/// Constructor with short call of Comment customization (with limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit,
			double xcoef, double ycoef, TextBasis basis_txt, string txt):
			this (frm, mvr, rc, drawmethod, rc_limit, xcoef, ycoef, basis_txt, txt, frm.Font, 0, frm.ForeColor)
		{}

		/// <summary>
		/// Constructor with Comment customization (with limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit,
			Side side_cmnt, SideAlignment align_cmnt, float space, string txt, Font fnt, double ang_Deg, Color clr):
			this (frm, mvr, rc, drawmethod, rc_limit)
		{
			SetComment (side_cmnt, align_cmnt, space, txt, fnt, ang_Deg, clr);
		}

		/// <summary>
		/// Constructor with short call of Comment customization (with limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit,
			Side side_cmnt, SideAlignment align_cmnt, string txt):
			this (frm, mvr, rc, drawmethod, rc_limit, side_cmnt, align_cmnt,
			Comment_DefaultSpace (side_cmnt), txt, frm.Font, 0, frm.ForeColor)
		{}

		/// <summary>
		/// Constructor with Comment customization (with default Side and Alignment; with limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit,
			string txt, Font fnt, Color clr):
			this (frm, mvr, rc, drawmethod, rc_limit, Side.E, SideAlignment.Center, Comment_DefaultSpace (Side.E), txt, fnt, 0, clr)
		{}

		/// <summary>
		/// Constructor with Comment customization (with default Side and Alignment; with limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit, 
			string txt, Font fnt):
			this (frm, mvr, rc, drawmethod, rc_limit, txt, fnt, frm.ForeColor)
		{}

		/// <summary>
		/// Constructor with Comment customization (with default Side and Alignment; with limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit, string txt):
			this (frm, mvr, rc, drawmethod, rc_limit, txt, frm.Font)
		{}

		
		/// <summary>
		/// Constructor with Comment customization (without limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod,
			PointF pt, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr):
			this (frm, mvr, rc, drawmethod)
		{
			SetComment (pt, basis_txt, txt, fnt, ang_Deg, clr);
		}

		/// <summary>
		/// Constructor with short call of Comment customization (without limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod,
			PointF pt, TextBasis basis_txt, string txt):
			this (frm, mvr, rc, drawmethod, pt, basis_txt, txt, frm.Font, 0, frm.ForeColor)
		{}
		
		/// <summary>
		/// Constructor with Comment customization (without limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod,
			double xcoef, double ycoef, TextBasis basis_txt, string txt, Font fnt, double ang_Deg, Color clr):
			this (frm, mvr, rc, drawmethod)
		{
			SetComment (xcoef, ycoef, basis_txt, txt, fnt, ang_Deg, clr);
		}

		/// <summary>
		/// Constructor with short call of Comment customization (without limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod,
			double xcoef, double ycoef, TextBasis basis_txt, string txt):
			this (frm, mvr, rc, drawmethod, xcoef, ycoef, basis_txt, txt, frm.Font, 0, frm.ForeColor)
		{}

		/// <summary>
		/// Constructor with Comment customization (without limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, Side side_cmnt, SideAlignment align_cmnt, 
			float space, string txt, Font fnt, double ang_Deg, Color clr):
			this (frm, mvr, rc, drawmethod)
		{
			SetComment (side_cmnt, align_cmnt, space, txt, fnt, ang_Deg, clr);
		}

		/// <summary>
		/// Constructor with short call of Comment customization (without limitation area).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, Side side_cmnt, SideAlignment align_cmnt, string txt):
			this (frm, mvr, rc, drawmethod, side_cmnt, align_cmnt,
			Comment_DefaultSpace (side_cmnt), txt, frm.Font, 0, frm.ForeColor)
		{}

		/// <summary>
		/// Constructor with Comment customization (without limitation area; with default Side and Alignment).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, string txt, Font fnt, Color clr):
			this (frm, mvr, rc, drawmethod, Side.E, SideAlignment.Center, Comment_DefaultSpace (Side.E), txt, fnt, 0, clr)
		{}

		/// <summary>
		/// Constructor with short call of Comment customization (without limitation area; with default Side and Alignment).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, string txt, Font fnt):
			this (frm, mvr, rc, drawmethod, txt, fnt, frm.ForeColor)
		{}

		/// <summary>
		/// Constructor with short call of Comment customization (without limitation area; with default Side and Alignment).
		/// </summary>
		public Button_Drawing_Uni (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, string txt):
			this (frm, mvr, rc, drawmethod, txt, frm.Font)
		{}


		/// <summary>
		/// Method draws the button with its own picture and comment.
		/// </summary>
		public override void Draw (Graphics grfx)
		{
			if (!Visible || !VisibleAsMember) return;

			Rectangle rc = Rectangle.Round (MainElementArea);
			// The picture area sits 2 pixels inside the frame on every side. For example, a frame
			// of (10, 20, 100, 40) gives a zone of (12, 22, 96, 36).
			RectangleF rcDrawZone = new RectangleF(rc.Left + 2, rc.Top + 2, rc.Width - 4, rc.Height - 4);
			// An empty AreaOfLimit means no limit, so the frame is then drawn unclipped.
			if (AreaOfLimit != RectangleF.Empty)
				grfx.SetClip (AreaOfLimit);

			//Visual diference from Button (Moveble and Unabled).
			if (Enabled)
			{
				// Pushed draws the sunken look while the body is held; 0 is the normal raised
				// look.
				ButtonState st_pressed = Pressed ? ButtonState.Pushed : 0;
				ControlPaint.DrawButton (grfx, rc, st_pressed);
			}
			else
			{
				grfx.FillRectangle (Brushes.White, rc);
				grfx.DrawRectangle (Pens.LightGray, rc);
			}
			// The clip is cleared so the picture step sets its own clip from scratch, and so the
			// comment is drawn without the frame's clip when there is no picture.
			grfx.ResetClip ();

			//DetailMethod
			if (m_draw != null)
			{
				RectangleF rcDrawVisible;
				if (AreaOfLimit == RectangleF.Empty)
					rcDrawVisible =	rcDrawZone;
				else
					rcDrawVisible =	RectangleF.Intersect (AreaOfLimit, rcDrawZone);
				grfx.SetClip (rcDrawVisible);
				// The delegate gets the whole zone, not its visible part, so the picture keeps its
				// geometry while the clip hides what lies outside the limit. The veil is laid over
				// the finished picture when the button is disabled.
				m_draw (grfx, rcDrawZone);
				//Veiling bright background if Disable.
				if (!Enabled)
					grfx.FillRectangle ((Brush) BrushVeil, rcDrawZone);
				grfx.ResetClip ();
			}

			// The comment is drawn last and is not clipped here. It carries its own AreaOfLimit,
			// taken from the button's.
			if (CommentExist)
				Comment.Draw (grfx);
		}

		/// <summary>
		/// Save Drawing-button in Current User-Registry.
		/// </summary>
		public override void IntoRegistry (Microsoft.Win32.RegistryKey regkey, string strAdd)
		{
			// Any failure here is swallowed, so the caller gets no sign that nothing, or only the
			// button without its comment, was saved.
			try
			{
				// Sixteen strings in a fixed order: version; button rectangle at 1-4; limit
				// rectangle at 5-8; Resizing at 9; comment flag at 10; then Enabled, Movable,
				// Visible, VisibleAsMember, TransparentForMover. FromRegistry reads by these
				// indexes and rejects any other length.
				regkey.SetValue (nameMain + strAdd,
					new string[16] {m_version.ToString(),
									Left.ToString (),
									Top.ToString (),
									Width.ToString (),
									Height.ToString (),
									AreaOfLimit.Left.ToString (),
									AreaOfLimit.Top.ToString (),
									AreaOfLimit.Width.ToString (),
									AreaOfLimit.Height.ToString (),
									((int) Resizing).ToString (),
									CommentExist.ToString (),
									Enabled.ToString (),
									Movable.ToString (),
									Visible.ToString (),
									VisibleAsMember.ToString (),
									TransparentForMover.ToString ()},
									Microsoft.Win32.RegistryValueKind.MultiString);

				// The comment is stored under the same name prefix, which is how FromRegistry
				// finds it.
				if (CommentExist)
					Comment.IntoRegistry (regkey, nameMain + strAdd);
			}
			catch {}
		}

		/// <summary>
		/// Load Drawing-button from Current User-Registry.
		/// </summary>
		static public Button_Drawing_Uni FromRegistry (Form frm, Mover mvr, Microsoft.Win32.RegistryKey regkey, string strAdd, Delegate_DrawInRect drawmethod)
		{
			return FromRegistry_By (frm, mvr, regkey, strAdd,
				(rc, rc_limit) => new Button_Drawing_Uni (frm, mvr, rc, drawmethod, rc_limit));
		}

		/// <summary>
		/// Load Drawing-button from Current User-Registry; create makes the button (of this class or a derived one)
		/// from its area and limit area.
		/// </summary>
		static protected T FromRegistry_By<T> (Form frm, Mover mvr, Microsoft.Win32.RegistryKey regkey, string strAdd,
			Func<RectangleF, RectangleF, T> create) where T : Button_Drawing_Uni
		{
			try
			{
				T butn = null;
				string[] st_cntr = (string[]) regkey.GetValue (nameMain + strAdd);
				// A null form or mover, a missing value, a wrong length or another version all
				// give null rather than an exception.
				if (frm != null && mvr != null && st_cntr != null && st_cntr.Length == 16 && Convert.ToInt32 (st_cntr[0]) == 823)
				{
					RectangleF rc = Auxi_Convert.ToRectangleF (st_cntr, 1);
					RectangleF rc_limit = Auxi_Convert.ToRectangleF (st_cntr, 5);

					// The constructor raises any width or height below MinimumSide to that
					// minimum, so smaller stored sizes come back enlarged.
					butn = create (rc, rc_limit);

					if (butn != null)
					{
						butn.Resizing = (Resizing) Convert.ToInt32 (st_cntr[9]);
						bool bCmnt = Convert.ToBoolean (st_cntr[10]);
						// If the flag says a comment was saved but it cannot be read, the whole
						// load gives null.
						if (bCmnt)
						{
							Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromRegistry (frm, mvr, regkey, nameMain + strAdd);
							if (cmnt != null)
								butn.Comment = cmnt;
							else
								return null;
						}
						// These flags are set after the comment is attached, so the Movable and
						// TransparentForMover setters pass their values on to it too.
						butn.Enabled = Convert.ToBoolean (st_cntr[11]);
						butn.Movable = Convert.ToBoolean (st_cntr[12]);
						butn.Visible = Convert.ToBoolean (st_cntr[13]);
						butn.VisibleAsMember = Convert.ToBoolean (st_cntr[14]);
						butn.TransparentForMover = Convert.ToBoolean (st_cntr[15]);
					}
				}

				return butn;
			}
			catch
			{
				// Unparsable numbers or booleans in the stored strings end up here as null.
				return null;
			}
		}

		/// <summary>
		/// Save Drawing-button in File.
		/// </summary>
		public void IntoFile (System.IO.BinaryWriter bw)
		{
			try
			{
				// The write order is the stream format, and FromFile reads in exactly this order.
				// The comment's own data follows the six flags.
				bw.Write (m_version);
				// These are the same four values that the registry form stores as Left, Top, Width
				// and Height.
				Auxi_IO.Write_RectangleF (bw, MainElementArea);
				Auxi_IO.Write_RectangleF (bw, AreaOfLimit);
				bw.Write ((int) Resizing);
				bw.Write (CommentExist);
				bw.Write (Enabled);
				bw.Write (Movable);
				bw.Write (Visible);
				bw.Write (VisibleAsMember);
				bw.Write (TransparentForMover);
			
				if (CommentExist)
					Comment.IntoFile (bw);
			}
			catch {}
		}

		/// <summary>
		/// Load Drawing-button from File.
		/// </summary>
		static public Button_Drawing_Uni FromFile (Form frm, Mover mvr, System.IO.BinaryReader br, Delegate_DrawInRect drawmethod)
		{
			try
			{
				int iVersion = br.ReadInt32 ();
				// When this check fails, the version has already been consumed from the stream.
				if (frm != null && mvr != null &&  iVersion == 823)
				{
					Button_Drawing_Uni butn = null;
					RectangleF rc = RectangleF.Empty;
					RectangleF rc_limit = RectangleF.Empty;
					rc = Auxi_IO.Read_RectangleF (br);
					rc_limit = Auxi_IO.Read_RectangleF (br);

					butn = new Button_Drawing_Uni (frm, mvr, rc, drawmethod, rc_limit);

					if (butn != null)
					{
						butn.Resizing = (Resizing) br.ReadInt32 ();
						// All six flags must be read before the comment, because the comment's
						// data follows them in the stream.
						bool bCmnt = br.ReadBoolean ();
						bool bEnabled = br.ReadBoolean ();
						bool bMovable = br.ReadBoolean ();
						bool bVisible = br.ReadBoolean ();
						bool bVisAsMem = br.ReadBoolean ();
						bool bTransp = br.ReadBoolean ();
						if (bCmnt)
						{
							Comment_toRectangle_Uni cmnt = Comment_toRectangle_Uni.FromFile (frm, mvr, br);
							if (cmnt != null)
								butn.Comment = cmnt;
							else
								return null;
						}
						// Applied after the comment is attached, so these setters reach the
						// comment as well.
						butn.Enabled = (bEnabled);
						butn.Movable = (bMovable);
						butn.Visible = (bVisible);
						butn.VisibleAsMember = (bVisAsMem);
						butn.TransparentForMover = bTransp;
					}
					
					return butn;
				}
				else
					return null;
			}
			catch
			{
				// Any read failure, including end of stream, gives null and leaves the reader
				// wherever reading stopped.
				return null;
			}
		}

	}
}

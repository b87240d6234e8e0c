using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Single-node drawing-button; the body is in Button_Drawing_Uni.
	/// </summary>
	public class Button_Drawing : Button_Drawing_Uni
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public Button_Drawing (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod)
			: base (frm, mvr, rc, drawmethod)
		{
		}

		/// <summary>
		/// Constructor with limitation area (for FromRegistry).
		/// </summary>
		private Button_Drawing (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, RectangleF rc_limit)
			: base (frm, mvr, rc, drawmethod, rc_limit)
		{
		}

		/// <summary>
		/// Constructor with Comment (default Side and Alignment).
		/// </summary>
		public Button_Drawing (Form frm, Mover mvr, RectangleF rc, Delegate_DrawInRect drawmethod, string txt, Font fnt)
			: base (frm, mvr, rc, drawmethod, txt, fnt)
		{
		}

		/// <summary>
		/// Load Drawing-button from Current User-Registry.
		/// </summary>
		new static public Button_Drawing FromRegistry (Form frm, Mover mvr, Microsoft.Win32.RegistryKey regkey, string strAdd, Delegate_DrawInRect drawmethod)
		{
			return FromRegistry_By (frm, mvr, regkey, strAdd,
				(rc, rc_limit) => new Button_Drawing (frm, mvr, rc, drawmethod, rc_limit));
		}
	}
}

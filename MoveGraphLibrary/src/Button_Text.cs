using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Button with text to be used together with Mover-object; the body is in Button_Text_Uni.
	/// </summary>
	public class Button_Text : Button_Text_Uni
	{
		/// <summary>
		/// Constructs a button with the text in the form's font.
		/// </summary>
		public Button_Text( Form frm, Mover mvr, RectangleF rc, String txt ) : base( frm, mvr, rc, txt ) { }

		/// <summary>
		/// Constructs a button with the text in the given font.
		/// </summary>
		public Button_Text( Form frm, Mover mvr, RectangleF rc, String txt, Font fnt ) : base( frm, mvr, rc, txt, fnt ) { }

		private Button_Text( Form frm, Mover mvr, RectangleF rc, String txt, Font fnt, Color clr, RectangleF rc_limit )
			: base( frm, mvr, rc, txt, fnt, clr, rc_limit ) { }

		/// <summary>
		/// Calls an object constructor by parameters of the Windows registry to build a new self.
		/// </summary>
		/// <returns>A new object with the registry parameters or null otherwise.</returns>
		public new static Button_Text FromRegistry( Form frm, Mover mvr, RegistryKey regkey, String strAdd )
		{
			return FromRegistry_By( frm, mvr, regkey, strAdd,
				( rc, txt, fnt, clr, rc_limit ) => new Button_Text( frm, mvr, rc, txt, fnt, clr, rc_limit ) );
		}
	}
}

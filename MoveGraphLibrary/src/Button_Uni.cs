using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Basic abstract class for universal single-node Buttons; the whole body is in Button_GR.
	/// </summary>
	public abstract class Button_Uni : Button_GR
	{
		/// <summary>
		/// The constructor with the limit of region for its appearance (where rectangle is partly or completely hidden).
		/// </summary>
		public Button_Uni (Form frm, Mover mvr, RectangleF rc, RectangleF rc_limit)
			: base (frm, mvr, rc, rc_limit)
		{
		}

		/// <summary>
		/// The constructor without the limitation area for its appearance.
		/// </summary>
		public Button_Uni (Form frm, Mover mvr, RectangleF rc)
			: base (frm, mvr, rc)
		{
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Trackbar of the _GR generation; the body is in Trackbar_Uni.
	/// </summary>
	public class Trackbar_GR : Trackbar_Uni
	{
		/// <summary>
		/// Trackbar with the slider head on side headSide; the axis starts at pt and has the given length.
		/// </summary>
		public Trackbar_GR (Form frm, Mover mvr, Side headSide, PointF pt, float length, double coef)
			: base (frm, mvr, headSide, pt, length, coef)
		{
		}

		public new static Trackbar_GR FromRegistry (Form frm, Mover mvr, RegistryKey regkey, string strAdd)
		{
			return FromRegistry_By (frm, mvr, regkey, strAdd,
				(side, pt, len, coef) => new Trackbar_GR (frm, mvr, side, pt, len, coef));
		}
	}
}

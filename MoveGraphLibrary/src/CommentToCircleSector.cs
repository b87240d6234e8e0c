using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A comment to one sector of a PieChart: a CommentToRingSector over a ring with inner radius 0.
	/// </summary>
	public class CommentToCircleSector : CommentToRingSector
	{
		public CommentToCircleSector(Form frm, PieChart chart, int iSec, double angleToSec, double coefToCenter, string txt, Font fnt, Color clr, double angleDegree)
			: base(frm, chart, iSec, angleToSec, coefToCenter, txt, fnt, clr, angleDegree)
		{
		}
	}
}

namespace MoveGraphLibrary
{
	/// <summary>Part of a chart's tuning form to redraw: the angles view or the border settings.</summary>
	public enum ViewPart { Angles, Border }
}

namespace MoveGraphLibrary
{
	/// <summary>
	/// The number format dialog under the name the scale tuning forms use.
	/// </summary>
	public class Form_NumbersFormat_GR : Form_NumbersFormat
	{
		public Form_NumbersFormat_GR(string currentFormat) : base(currentFormat) { }
	}
}

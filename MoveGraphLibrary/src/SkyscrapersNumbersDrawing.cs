namespace MoveGraphLibrary
{
	/// <summary>
	/// Where the values of a Skyscrapers chart are written. The values are the indices of the
	/// "Automatic", "Along left axis", "Along right axis" items of Form_SkyscrapersParams.
	/// </summary>
	public enum SkyscrapersNumbersDrawing { Automatic = 0, AlongLeftAxis = 1, AlongRightAxis = 2 }
}

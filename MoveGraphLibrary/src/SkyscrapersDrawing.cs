namespace MoveGraphLibrary
{
	/// <summary>How the rows of a Skyscrapers chart run: along the X axis or along the Y axis.</summary>
	public enum SkyscrapersDrawing { RowAlongX, RowAlongY }
}

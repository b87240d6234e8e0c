namespace MoveGraphLibrary
{
	/// <summary>
	/// What a sector comment shows. Stored as Int32 in the registry and in files, so the values
	/// must not change.
	/// </summary>
	public enum SectorCommentTextView { Text = 0, Value = 1, Percent = 2, TextValue = 3, TextPercent = 4, ValuePercent = 5, TextValuePercent = 6 }
}

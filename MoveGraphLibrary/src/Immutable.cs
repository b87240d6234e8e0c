using System;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Parameters of a scale, plot or chart that its tuning form may not change. Flags are tested
	/// with &amp; and stored as int in the registry and in files, so the values must not change.
	/// </summary>
	[Flags]
	public enum Immutable{ None = 0, ValueLT = 1, ValueRB = 2, ValuesSwap = 4, Comments = 8 }
}

using System;

namespace MoveGraphLibrary
{
	/// <summary>
	/// How the grid of a numeric scale is defined: by the step between values or by the minimum
	/// number of grid lines. Stored as int in the registry and in files.
	/// </summary>
	public enum GridOrigin{ ByStep = 0, ByMinLines = 1 }
}

using System;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Which scale of a plot a function uses: the default one or the one given by its order.
	/// </summary>
	public enum ScaleDeclaration{ Default = 0, Order = 1 }
}

using System;

namespace MoveGraphLibrary
{
	/// <summary>
	/// The kind of scale a ScaleSketch stands for.
	/// </summary>
	public enum ScaleSketchOrigin{ NumScale = 0 }
}

using System;
using System.Drawing;

namespace MoveGraphLibrary{

	/// <summary>Area of the elements of a group.</summary>
	public delegate RectangleF Delegate_Bounds();

	/// <summary>Draws something (for example the elements of a group).</summary>
	public delegate void Delegate_Draw(Graphics grfx);

	/// <summary>Draws inside a rectangle (for example the face of a button).</summary>
	public delegate void Delegate_DrawInRect(Graphics grfx, RectangleF rc);

	/// <summary>Puts objects into the mover starting at position iPos.</summary>
	public delegate void Delegate_IntoMover(Mover mv, int iPos);

	/// <summary>Moves something by dx, dy.</summary>
	public delegate void Delegate_Move(int dx, int dy);

	/// <summary>Action without parameters (for example renewal of a mover).</summary>
	public delegate void Delegate_NoParams();

	/// <summary>Informs about a new rectangle (for example a changed frame).</summary>
	public delegate void Delegate_Rect(RectangleF rc);

	/// <summary>Calculates a location.</summary>
	public delegate PointF Delegate_Location();

	/// <summary>Function y(x).</summary>
	public delegate double Delegate_DblOfDbl(double x);

	/// <summary>Function y(x) with an array of parameters.</summary>
	public delegate double Delegate_DblOfArray(double x, double[] param);
}

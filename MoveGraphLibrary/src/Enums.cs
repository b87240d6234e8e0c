using System;

namespace MoveGraphLibrary{

	// Small enums of the library. Many of them are stored as (int) in the registry and in files,
	// or are cast from list indices, so the numeric values written here must not change.

	#region Sides, directions and basic points

	/// <summary>
	/// Side of a rectangle, in clockwise order from the left. Horizontal sides (W, E) are even and
	/// vertical ones (N, S) odd; 3 * side + alignment numbers the 12 positions beside a rectangle.
	/// </summary>
	public enum Side{ W = 0, N = 1, E = 2, S = 3 }

	/// <summary>
	/// Position along a side: Left, Center, Right. On the W and E sides Left is the top end and
	/// Right the bottom end. Values follow the "Left", "Center", "Right" lists of the tuning forms.
	/// </summary>
	public enum SideAlignment{ Left = 0, Center = 1, Right = 2 }

	/// <summary>
	/// Direction of a line: horizontal or vertical.
	/// </summary>
	public enum LineDir{ Hor = 0, Ver = 1 }

	/// <summary>
	/// Basic point of a text rectangle: the nine points row by row from the top left, M is the
	/// centre. The values are the indices of the special points of a text rectangle.
	/// </summary>
	public enum TextBasis{ NW = 0, N = 1, NE = 2, W = 3, M = 4, E = 5, SW = 6, S = 7, SE = 8 }

	/// <summary>
	/// Basic point of a rectangle: the nine points row by row from the top left, as TextBasis.
	/// </summary>
	public enum RectBasis{ NW = 0, N = 1, NE = 2, W = 3, Center = 4, E = 5, SW = 6, S = 7, SE = 8 }

	/// <summary>
	/// Turn on the screen. The values equal those of CircularDirection and DrawingDirection
	/// (Clockwise = Negative, Counterclock = Positive); callers cast between the three.
	/// </summary>
	public enum Rotation{ Clockwise = 0, Counterclock = 1 }

	/// <summary>
	/// Direction of going around a circle; same values as Rotation and DrawingDirection.
	/// </summary>
	public enum CircularDirection{ Clockwise = 0, Counterclockwise = 1 }

	/// <summary>
	/// Sign of an angle sweep: Negative is clockwise, Positive counterclockwise on the screen.
	/// Same values as Rotation and CircularDirection.
	/// </summary>
	public enum DrawingDirection{ Negative = 0, Positive = 1 }

	/// <summary>
	/// Order of the texts along a scale: from its LT end to its RB end or back.
	/// </summary>
	public enum TextsDrawingDirection{ LTtoRB = 0, RBtoLT = 1 }

	/// <summary>
	/// Part of a rectangle's border: the four corners from the top left clockwise, then the left,
	/// right, top and bottom sides. Node numbers of resizable objects are cast to it.
	/// </summary>
	public enum RectBorderPart{ Corner_LT = 0, Corner_RT = 1, Corner_RB = 2, Corner_LB = 3, Left = 4, Right = 5, Top = 6, Bottom = 7 }

	/// <summary>
	/// Where the point of a segment (or arc) nearest to a given point lies: at its start, between
	/// its ends, or at its end.
	/// </summary>
	public enum PointOfSegment{ Start = 0, Inner = 1, End = 2 }

	#endregion

	#region Movement

	/// <summary>
	/// Shape of a cover node.
	/// </summary>
	public enum NodeShape{ Circle = 0, Strip = 1, Polygon = 2 }

	/// <summary>
	/// How a cover node reacts to the mover: Moveable nodes are caught and moved, Frozen nodes are
	/// caught but never moved, Transparent nodes are not caught, so the mover looks at the next
	/// object.
	/// </summary>
	public enum Behaviour{ Moveable = 0, Frozen = 1, Transparent = 2 }

	/// <summary>
	/// Allowed change of size: None (move only), NS (height only), WE (width only), Any (both).
	/// </summary>
	public enum Resizing{ None = 0, NS = 1, WE = 2, Any = 3 }

	/// <summary>
	/// Whether the mover keeps the cursor inside the form while an object is caught (Safe) or not.
	/// </summary>
	public enum Clipping{ Safe = 0, Unsafe = 1 }

	/// <summary>
	/// Limitation of an object's movement: Free when no limit rectangle is given, Inside when the
	/// object is kept inside the limit rectangle.
	/// </summary>
	public enum AccessType{ Free = 0, Inside = 1 }

	#endregion

	#region Values and texts

	/// <summary>
	/// Which ends of a range count as inside it: both, or only the first. The second bound is the
	/// third argument of Auxi_Common.ValueInRange, whether it is the smaller or the bigger one.
	/// </summary>
	public enum ValueInRangeMask{ INCLUDE_BOTH = 0, EXCLUDE_SECOND = 1 }

	/// <summary>
	/// Text view of a colour: one component per row, named in full or by a letter.
	/// </summary>
	public enum ColorStr{ IN_ROWS = 0, IN_ROWS_WITH_LETTERS = 1 }

	/// <summary>
	/// What a comment dialog does: adds a new comment or modifies an existing one.
	/// </summary>
	public enum CommentAction{ Add = 0, Modify = 1 }

	#endregion

	#region Views of elements

	/// <summary>
	/// Limit of a list's height: Unlimited, or Optimal, where the list cannot be taller than its
	/// text.
	/// </summary>
	public enum ListMaxHeight{ Unlimited = 0, Optimal = 1 }

	/// <summary>
	/// Frame of a label: a line or a sunken border. Values follow the "Line", "Sunken" list.
	/// </summary>
	public enum RectFrameType{ Line = 0, Sunken = 1 }

	/// <summary>
	/// Background of a text button: one colour or a gradient. Values follow the "Unicolored",
	/// "Gradient" list.
	/// </summary>
	public enum ButtonBackType{ Unicolor = 0, Gradient = 1 }

	/// <summary>
	/// Shape of a trackbar slider. Values follow the "Triangle", "Pentagon" list.
	/// </summary>
	public enum SliderShape{ Triangle = 0, Pentagon = 1 }

	/// <summary>
	/// Shape of a numeric slider. Values follow the "Circle", "Rectangle", "Strip" list.
	/// </summary>
	public enum NumericSliderShape{ Circle = 0, Rectangle = 1, Strip = 2 }

	/// <summary>
	/// Mark of a side and alignment selector.
	/// </summary>
	public enum MarkType{ Circle = 0, Square = 1 }

	/// <summary>
	/// Type of a radio button: Normal, or Light (text always to the east, free moves).
	/// </summary>
	public enum RadioButtonType{ Normal = 0, Light = 1 }

	/// <summary>
	/// Type of a group of radio buttons: Normal, or Light (all its buttons are Light).
	/// </summary>
	public enum RadioGroupType{ Normal = 0, Light = 1 }

	/// <summary>
	/// Kind of an element of an elastic group.
	/// </summary>
	public enum ElementType_ElasticGroup{ SolitaryControl, CommentedControl, CommentedControlLTP, DominantControl, Group }

	/// <summary>
	/// Type of a marker on a line. The tuning forms draw the types in two rows of nine cells, and
	/// the value is stored as int, so the values run 0 to 11 without gaps.
	/// </summary>
	public enum MarkerType{
		Circle = 0, FilledCircle = 1, Square = 2, FilledSquare = 3, Diamond = 4, FilledDiamond = 5,
		Triangle = 6, FilledTriangle = 7, TriangleDown = 8, FilledTriangleDown = 9, Cross = 10, Plus = 11
	}

	/// <summary>
	/// Which segments of a curve are drawn: only those with both ends in view, those with at least
	/// one end in view, or all. Values follow the "Both ends in view", "At least one end in view",
	/// "All" lists.
	/// </summary>
	public enum SegmentLocation{ Fully_Inside = 0, Partly_Inside = 1, Anywhere = 2 }

	#endregion
}

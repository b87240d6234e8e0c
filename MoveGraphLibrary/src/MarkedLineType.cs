namespace MoveGraphLibrary
{
    /// <summary>
    /// How a curve is shown. The values follow the combo lists ("Line only", "Line + markers",
    /// "Markers only"); (int)type > 0 means markers are shown; stored as int.
    /// </summary>
    public enum MarkedLineType { PureLine = 0, LinePlusMarkers = 1, Markers = 2 }
}

namespace MoveGraphLibrary
{
    /// <summary>
    /// Where the values of a colour map lie in its cells: InMiddle - each value is the centre of a
    /// cell; OnBorders - each value is a cell boundary.
    /// </summary>
    public enum RectValuePlace { InMiddle, OnBorders }
}

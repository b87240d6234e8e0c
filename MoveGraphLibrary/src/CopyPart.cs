namespace MoveGraphLibrary
{
    /// <summary>
    /// What Plot.IntoClipboard copies: the plotting area only, the area with everything around it
    /// (scales and comments), or nothing (the full client rectangle is not copied by the plot).
    /// </summary>
    public enum CopyPart { PlotArea, FullPlotArea, FullClientRect }
}

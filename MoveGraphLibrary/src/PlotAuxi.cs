namespace MoveGraphLibrary
{
    /// <summary>
    /// How one curve is drawn on a Plot: which line (taken modulo the number of lines), which
    /// scales (Default = the grid controllers, Order = the scale with the given index), which
    /// segments, and the range and step of the parameter of parametric functions.
    /// </summary>
    public class PlotAuxi
    {
        public PlotAuxi()
        {
            HorScaleDeclaration = VerScaleDeclaration = ScaleDeclaration.Default;
            SegmentLocation = SegmentLocation.Partly_Inside;
            ParamFrom = 0;
            ParamTo = 1;
            ParamStep = 0.01;
        }

        public PlotAuxi(int lineNumber) : this() { LineNumber = lineNumber; }

        public int LineNumber { get; set; }
        public ScaleDeclaration HorScaleDeclaration { get; set; }
        public ScaleDeclaration VerScaleDeclaration { get; set; }
        public int HorScaleOrder { get; set; }
        public int VerScaleOrder { get; set; }
        public SegmentLocation SegmentLocation { get; set; }
        public double ParamFrom { get; set; }
        public double ParamTo { get; set; }
        public double ParamStep { get; set; }
    }
}

namespace MoveGraphLibrary
{
    /// <summary>
    /// How a function associated with a plots area gives its values: a method y(x), a method
    /// y(x, params), an interpreted y(x), interpreted x(t) and y(t), or two arrays of points.
    /// </summary>
    public enum FunctionType { Yx_method, Yx_method_with_params, Yx_interpreter, XrYr_interpreters, XY_arrays }
}

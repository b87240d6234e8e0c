namespace MoveGraphLibrary
{
    /// <summary>
    /// One token of an expression in reverse Polish order: a number, the variable, or an operation
    /// ("+", "-", "*", "/", "^", or a function of one argument: "neg", "sin", "cos", "tan", "asin",
    /// "acos", "atan", "exp", "ln", "lg", "sqrt", "abs").
    /// </summary>
    public class Elem
    {
        public enum Kind { Number, Variable, Operation }

        private Kind m_kind;
        private double m_value;
        private string m_operation;

        public Elem(double number) { m_kind = Kind.Number; m_value = number; }

        /// <summary>The variable of the expression.</summary>
        public Elem() { m_kind = Kind.Variable; }

        public Elem(string operation) { m_kind = Kind.Operation; m_operation = operation; }

        public Kind Type { get { return m_kind; } }
        public double Value { get { return m_value; } }
        public string Operation { get { return m_operation; } }
    }
}

/*
 * Holds one of five function sources, chosen by the constructor that is called. Each constructor
 * sets the FunctionType and fills only the fields of that source, leaving the rest null or zero.
 * Read-only properties expose every field, so callers check FunctionType to learn which ones hold
 * data.
 */
using System;
using System.Collections.Generic;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A function that a plots area can be associated with; FunctionType tells which of the
    /// sources is used. Areas restored from the registry or a file find their functions by ID.
    /// </summary>
    public class Function_Origin
    {
        /// <summary>
        /// Taken once when the object is created and never changed, because ID has no setter.
        /// </summary>
        private long m_id = Auxi_Common.UniqueID;
        private FunctionType m_type;
        private Delegate_DblOfDbl m_calcY;
        private Delegate_DblOfArray m_calcYspec;
        private double[] m_params;
        private List<Elem> m_polishX, m_polishY;
        /// <summary>
        /// Range and step of the parameter t for the x(t), y(t) pair. Only the parametric
        /// constructor sets them; otherwise they stay 0.
        /// </summary>
        private double m_from, m_to, m_step;
        private double[] m_xs, m_ys;

        public Function_Origin(Delegate_DblOfDbl calcY)
        {
            m_type = FunctionType.Yx_method;
            m_calcY = calcY;
        }

        /// <summary>
        /// The array reference is stored, not copied, so later changes the caller makes to prms are
        /// seen through ParamsArray.
        /// </summary>
        public Function_Origin(Delegate_DblOfArray calcY, double[] prms)
        {
            m_type = FunctionType.Yx_method_with_params;
            m_calcYspec = calcY;
            m_params = prms;
        }

        public Function_Origin(List<Elem> polishY)
        {
            m_type = FunctionType.Yx_interpreter;
            m_polishY = polishY;
        }

        public Function_Origin(List<Elem> polishX, List<Elem> polishY, double paramFrom, double paramTo, double paramStep)
        {
            m_type = FunctionType.XrYr_interpreters;
            m_polishX = polishX;
            m_polishY = polishY;
            m_from = paramFrom;
            m_to = paramTo;
            m_step = paramStep;
        }

        /// <summary>
        /// Both arrays are kept as given; their lengths are not compared here.
        /// </summary>
        public Function_Origin(double[] xs, double[] ys)
        {
            m_type = FunctionType.XY_arrays;
            m_xs = xs;
            m_ys = ys;
        }

        public long ID { get { return m_id; } }
        public FunctionType FunctionType { get { return m_type; } }
        public Delegate_DblOfDbl CalcMethod_Y { get { return m_calcY; } }
        public Delegate_DblOfArray CalcMethod_Yspec { get { return m_calcYspec; } }
        public double[] ParamsArray { get { return m_params; } }
        public List<Elem> Polish_X { get { return m_polishX; } }
        public List<Elem> Polish_Y { get { return m_polishY; } }
        public double ParamFrom { get { return m_from; } }
        public double ParamTo { get { return m_to; } }
        public double ParamStep { get { return m_step; } }
        public double[] X_array { get { return m_xs; } }
        public double[] Y_array { get { return m_ys; } }
    }
}

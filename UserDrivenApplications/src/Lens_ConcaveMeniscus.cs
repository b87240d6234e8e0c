using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
	/// <summary>
	/// Concave meniscus lens: a plano-concave lens whose back face is a convex arc from D through
	/// its vertex N to E, weaker than the front face: over the same chord its sagitta stays below
	/// the front one. N stays Thickness_OnAxis ahead of M; D and E move along the axis and change
	/// the sagitta of the back face.
	/// </summary>
	public class Lens_ConcaveMeniscus : Lens_PlanoConcave
	{
		// sagitta of the back face; it is used up to a share of the front sagitta
		private double m_sagittaBack;
		private const double minSagittaBack = 1, maxShareOfFront = 0.75;

		public Lens_ConcaveMeniscus(Form frm, Mover mvr,
			PointF ptM_init, double rCurve, double diameter, double angleAxis_Degree, Color clr)
			: base(frm, mvr, ptM_init, rCurve, diameter, angleAxis_Degree, clr)
		{
			m_sagittaBack = Sagitta/2;
			CalcMainPoints();
		} // constructor

		/// <summary>
		/// The back face bulges: its chord D-E lies its sagitta before the vertex N
		/// </summary>
		protected override double BackSagitta
		{
			get
			{
				return -Math.Max(minSagittaBack, Math.Min(m_sagittaBack, Sagitta*maxShareOfFront));
			} // get
			set
			{
				m_sagittaBack = Math.Max(minSagittaBack, Math.Min(-value, Sagitta*maxShareOfFront));
			} // set
		} // BackSagitta

		/// <summary>
		/// The bulge behind the chord D-E moves the lens, as its body does
		/// </summary>
		protected override CoverNode BackFaceNode
		{
			get
			{
				return new CoverNode(Node_Body, BackFace);
			} // get
		} // BackFaceNode

		protected override string[] BackFaceValues
		{
			get
			{
				return new string[] {m_sagittaBack.ToString()};
			} // get
			set
			{
				m_sagittaBack = Convert.ToDouble(value[0]);
				CalcMainPoints();
			} // set
		} // BackFaceValues

		protected override Form_Tuning_Lens_ConcaveMeniscus NewTuningForm(Point ptScreen)
		{
			return new Form_Tuning_Lens_ConcaveMeniscus(ptScreen);
		} // NewTuningForm()

		public static new Lens_ConcaveMeniscus FromRegistry(Form frm, Mover mvr, RegistryKey regkey, String strAdd)
		{
			return FromRegistry(frm, mvr, regkey, strAdd,
				(pt, rCurve, diameter, angleDeg, clr) => new Lens_ConcaveMeniscus(frm, mvr, pt, rCurve, diameter, angleDeg, clr));
		} // FromRegistry()

	} // Lens_ConcaveMeniscus
} // namespace UserDrivenApplications

using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
	/// <summary>
	/// Double concave lens: a plano-concave lens whose back face is hollow too, an arc from D
	/// through its vertex N to E around its own center. N stays Thickness_OnAxis ahead of M; D and
	/// E move along the axis and change the sagitta of the back face. While Symmetric both faces
	/// have one sagitta, so a change of either face is a change of both.
	/// </summary>
	public class Lens_DoubleConcave : Lens_PlanoConcave
	{
		// sagitta of the back face when it is not Symmetric
		private double m_sagittaBack;
		private bool bSymmetric = true;
		private bool bShow_AxisBetweenCenters = false;

		private static int Node_TranspBack = Node_Point_E + 1;

		public Lens_DoubleConcave(Form frm, Mover mvr,
			PointF ptM_init, double rCurve, double diameter, double angleAxis_Degree, Color clr)
			: base(frm, mvr, ptM_init, rCurve, diameter, angleAxis_Degree, clr)
		{
		} // constructor

		/// <summary>
		/// The back face is hollow: its chord D-E lies its sagitta beyond the vertex N; while
		/// Symmetric a new value goes to the front face too
		/// </summary>
		protected override double BackSagitta
		{
			get
			{
				return bSymmetric ? Sagitta : Math.Min(m_sagittaBack, Diameter/2);
			} // get
			set
			{
				double halfMajor = Diameter/2, s = Math.Max(minSagitta, Math.Min(value, halfMajor));
				if(bSymmetric)
				{
					SetRadiusCurvature_forFixedDiameter = (halfMajor*halfMajor + s*s)/(2*s);
				}
				m_sagittaBack = s;
			} // set
		} // BackSagitta

		/// <summary>
		/// The hollow behind the back face lets presses through, as the hollow before the front face does
		/// </summary>
		protected override CoverNode BackFaceNode
		{
			get
			{
				return new CoverNode(Node_TranspBack, BackCenter, BackRadius, Behaviour.Transparent);
			} // get
		} // BackFaceNode

		protected override string[] BackFaceValues
		{
			get
			{
				return new string[] {m_sagittaBack.ToString(), bSymmetric.ToString(), bShow_AxisBetweenCenters.ToString()};
			} // get
			set
			{
				m_sagittaBack = Convert.ToDouble(value[0]);
				bSymmetric = Convert.ToBoolean(value[1]);
				bShow_AxisBetweenCenters = Convert.ToBoolean(value[2]);
				CalcMainPoints();
			} // set
		} // BackFaceValues

		/// <summary>
		/// Both faces with one sagitta; when it is switched off, the back face keeps the sagitta it had
		/// </summary>
		public bool Symmetric
		{
			get
			{
				return bSymmetric;
			} // get
			set
			{
				m_sagittaBack = BackSagitta;
				bSymmetric = value;

				CalcMainPoints();

				DefineCover();
			} // set
		} // Symmetric

		/// <summary>
		/// The axis drawn from the center of the front face to the center of the back face
		/// </summary>
		public bool Show_AxisBetweenCenters
		{
			get
			{
				return bShow_AxisBetweenCenters;
			} // get
			set
			{
				bShow_AxisBetweenCenters = value;
			} // set
		} // Show_AxisBetweenCenters

		public override void Modify(EventHandler onChanged, Point ptScreen)
		{
			if(TuningForm == null)
			{
				Form_Tuning_Lens_DoubleConcave frm = new Form_Tuning_Lens_DoubleConcave(ptScreen);

				frm.Owner = ParentForm;
				frm.InitParams(this);
				if(onChanged != null)
				{
					frm.Changed += new EventHandler(onChanged);
				}
				frm.Show();
			}
		} // Modify()

		public override void Draw(Graphics grfx)
		{
			base.Draw(grfx);

			if(bShow_AxisBetweenCenters == true)
			{
				grfx.DrawLine(PenAxis, Center_Curvature, BackCenter);
			}
		} // Draw()

		public static new Lens_DoubleConcave FromRegistry(Form frm, Mover mvr, RegistryKey regkey, String strAdd)
		{
			return FromRegistry(frm, mvr, regkey, strAdd,
				(pt, rCurve, diameter, angleDeg, clr) => new Lens_DoubleConcave(frm, mvr, pt, rCurve, diameter, angleDeg, clr));
		} // FromRegistry()

	} // Lens_DoubleConcave
} // namespace UserDrivenApplications

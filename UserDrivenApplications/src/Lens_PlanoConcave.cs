using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Microsoft.Win32;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
	/// <summary>
	/// Plano-concave lens which can be moved, rotated and reconfigured by mouse
	/// </summary>
	public class Lens_PlanoConcave : GraphicalObject
	{
		// static value to be used for creating unique Registry entries
		private const string nameMain = "Lens_PlanoConcave_";

		// form that uses the instance of our type
		private Form m_form;
		// executive program to display moving object and react on its shift
		private Mover m_supervisor;

		private int m_version = 817;

		// parameters of the shape
		private double m_rCurvature;
		private double m_diameter;
		private double m_thicknessOnAxis = 2;

		private double m_sagitta;

		public static double minDiameter = 50;
		public static double minSagitta = 6;

		private double m_angle;
		private double m_alpha;

		// local coordinates of corner points and of center of curvature
		private PointF ptA, ptB;
		private PointF ptC;
		private PointF ptD, ptE;

		// local coordinates of allocation point
		//  e.g., optic axis crosses it
		private PointF ptM;

		// interactive parameters of our shape
		private bool bReconfigurable, bRotatable;

		// aspects of appearance only
		private SolidBrush m_brush;

		// what is to show from texts
		private bool bShow_nameA, bShow_nameB,
			bShow_nameC,
			bShow_nameD, bShow_nameE,
			bShow_nameM;

		// which point markers to show
		private bool bShow_markA, bShow_markB,
			bShow_markC,
			bShow_markD, bShow_markE,
			bShow_markM;

		// visual style of optic axis
		private bool bShow_Axis;
		private Pen m_penAxis;

		// visual style of names
		private Font fntPointNames;
		private Color clrPointNames;

		// visual style of marks
		private Color clrPointMarks;

		// stored position to restore
		private PointF ptM_stored;
		private double rCurve_stored;
		private double diameter_stored;
		private double angle_stored;

		// numbers of the nodes in the cover
		private static int Node_Point_A = 0, Node_Point_B = Node_Point_A + 1;

		// cover nodes to react on changes of the diameter
		public static int Node_End_AD = Node_Point_B + 1,
			Node_End_BE = Node_End_AD + 1;

		private static int Node_Transp = Node_End_BE + 1;

		public static int Node_Body = Node_Transp + 1;

		// cover nodes of a curved back face of a derived lens to change its sagitta
		protected static int Node_Point_D = Node_Body + 1,
			Node_Point_E = Node_Point_D + 1;

		// spot at screen to anchor moving in user activity
		private PointF ptPressed,
			ptEndIn, ptEndOut,	// end points of the segment to keep the cursor on while changing
			ptTmp;

		// length of envelope of names font of points
		private double shiftLetters;

		// correction while rotating
		private double compensation;

		// tuning form of this object
		private Form formTuning;

		public Lens_PlanoConcave(Form frm, Mover mvr,
			PointF ptM_init, double rCurve, double diameter, double angleAxis_Degree, Color clr)
		{
			m_form = frm;
			m_supervisor = mvr;

			// preliminary set -- within known limitations
			m_diameter = Math.Max(minDiameter, diameter);

			double halfMajor = m_diameter/2;
			// Largest radius allowed for this diameter: the circle through the arc ends whose
			// sagitta equals minSagitta. With diameter 50: (625 + 36) / 12 ≈ 55.08.
			double rMin = (halfMajor*halfMajor + minSagitta*minSagitta)/(2*minSagitta);

			// The radius is clamped between half the diameter (a hemisphere, where the arc ends
			// lie on the diameter) and rMin, so the sagitta is never below minSagitta and the
			// square root below stays real.
			m_rCurvature = Math.Min(Math.Max(halfMajor, rCurve), rMin);
			// Sagitta from radius and half-chord: s = R - sqrt(R² - h²). With R = 55.08 and h =
			// 25: 55.08 - 49.08 = 6.
			m_sagitta = m_rCurvature - Math.Sqrt(m_rCurvature*m_rCurvature - halfMajor*halfMajor);

			// Half the angle the arc spans as seen from C; Draw uses twice this value as the sweep
			// of the arc.
			m_alpha = Math.Asin(halfMajor/m_rCurvature);

			ptM = ptM_init;

			m_angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(angleAxis_Degree));

			// basic points of shape
			CalcMainPoints();

			// aspects of appearance only
			m_brush = new SolidBrush(clr);

			// interactive parameters of our shape
			bReconfigurable = true;
			bRotatable = true;

			// default set of names to show
			ShowNames_All = false;
			// default set of marks to show
			ShowMarks_All = false;

			// initial values of visual style of optic axis
			bShow_Axis = false;
			m_penAxis = new Pen(Color.DarkBlue);

			// default color of point markers
			clrPointMarks = m_penAxis.Color;

			// initial values of visual style of names
			fntPointNames = new Font("Times New Roman", 12);
			clrPointNames = Color.DarkGray;

			SizeF sizMeasured = Auxi_Geometry.String_Measure(m_form, "W", fntPointNames);
			shiftLetters = Math.Max(sizMeasured.Height, sizMeasured.Width)*0.7;

		} // constructor

		/// <summary>
		/// Parent <b>Form</b> for this type of <b>GraphicalObject</b>
		/// </summary>
		public Form ParentForm
		{
			get
			{
				return m_form;
			}
		} // ParentForm()

		/// <summary>
		/// Reevaluation of basic points of shape
		/// </summary>
		protected void CalcMainPoints()
		{
			// helpers
			double halfMajor = m_diameter/2;

			// The concave surface meets the axis at M; the plane through A and B lies one sagitta
			// behind M, on the side of the center C.
			PointF ptOuterT = Auxi_Geometry.PointToPoint(ptM, m_angle + Math.PI, m_sagitta);
			ptC = Auxi_Geometry.PointToPoint(ptM, m_angle + Math.PI, m_rCurvature);

			ptA = Auxi_Geometry.PointToPoint(ptOuterT, m_angle + Math.PI/2, halfMajor);
			ptB = Auxi_Geometry.PointToPoint(ptOuterT, m_angle - Math.PI/2, halfMajor);

			// D and E sit the whole sagitta plus the thickness on the axis forward from A and B,
			// so the flat face is m_thicknessOnAxis ahead of M; a curved back face of a derived lens
			// keeps its vertex there and moves its chord D-E by its sagitta.
			ptD = Auxi_Geometry.PointToPoint(ptA, m_angle, m_sagitta + m_thicknessOnAxis + BackSagitta);
			ptE = Auxi_Geometry.PointToPoint(ptB, m_angle, m_sagitta + m_thicknessOnAxis + BackSagitta);

		} // CalcMainPoints()

		/// <summary>
		/// Signed sagitta of the back face over its chord D-E: 0 for the flat face of this lens;
		/// a derived lens with a hollow back face gives it above 0, with a bulging one below 0,
		/// and takes a new value within its own limits
		/// </summary>
		protected virtual double BackSagitta
		{
			get
			{
				return 0;
			} // get
			set
			{
			} // set
		} // BackSagitta

		/// <summary>
		/// Cover node of a curved back face of a derived lens; none for the flat face
		/// </summary>
		protected virtual CoverNode BackFaceNode
		{
			get
			{
				return null;
			} // get
		} // BackFaceNode

		/// <summary>
		/// Values of a curved back face of a derived lens, saved beside the lens; none for the flat face
		/// </summary>
		protected virtual string[] BackFaceValues
		{
			get
			{
				return null;
			} // get
			set
			{
			} // set
		} // BackFaceValues

		/// <summary>
		/// Vertex of the back face on the axis, Thickness_OnAxis ahead of M
		/// </summary>
		protected PointF BackVertex
		{
			get
			{
				return Auxi_Geometry.PointToPoint(ptM, m_angle, m_thicknessOnAxis);
			} // get
		} // BackVertex

		/// <summary>
		/// Radius of a curved back face: R = (h² + s²) / (2|s|)
		/// </summary>
		protected double BackRadius
		{
			get
			{
				double halfMajor = m_diameter/2, s = BackSagitta;
				return (halfMajor*halfMajor + s*s)/(2*Math.Abs(s));
			} // get
		} // BackRadius

		/// <summary>
		/// Center of a curved back face: beyond its vertex for a hollow face, behind it for a bulging one
		/// </summary>
		protected PointF BackCenter
		{
			get
			{
				return Auxi_Geometry.PointToPoint(BackVertex, m_angle, Math.Sign(BackSagitta)*BackRadius);
			} // get
		} // BackCenter

		/// <summary>
		/// Points of the back face from E to D: the flat face, or the arc through the back vertex
		/// </summary>
		protected PointF[] BackFace
		{
			get
			{
				double s = BackSagitta;
				if(s == 0)
				{
					return new PointF[] {ptE, ptD};
				}
				double rBack = BackRadius;
				double beta = Math.Asin(Math.Min(1, m_diameter/2/rBack));
				// seen from the center, the vertex lies against the axis for a hollow face
				double angleVertex = (s > 0) ? m_angle + Math.PI : m_angle;
				PointF ptCenter = BackCenter;
				PointF[] pts = new PointF[25];
				for(int i=0; i<pts.Length; i++)
				{
					pts[i] = Auxi_Geometry.PointToPoint(ptCenter,
						angleVertex + Math.Sign(s)*beta*(1 - 2.0*i/(pts.Length - 1)), rBack);
				}
				return pts;
			} // get
		} // BackFace

		/// <summary>
		/// Cover nodes of this lens; a curved back face puts D and E ahead of the strips that end
		/// at them, and the node of the face after the transparent node, so it does not shadow it
		/// </summary>
		private CoverNode[] BackNodes(CoverNode[] cns)
		{
			CoverNode nodeFace = BackFaceNode;
			if(nodeFace == null)
			{
				return cns;
			}
			CoverNode[] nodes = new CoverNode[cns.Length + 3];
			nodes[0] = Reconfigurable ? new CoverNode(Node_Point_D, ptD, 4f) : new CoverNode(Node_Point_D);
			nodes[1] = Reconfigurable ? new CoverNode(Node_Point_E, ptE, 4f) : new CoverNode(Node_Point_E);
			Array.Copy(cns, 0, nodes, 2, Node_Body);
			nodes[Node_Body + 2] = nodeFace;
			nodes[Node_Body + 3] = cns[Node_Body];
			return nodes;
		} // BackNodes()

		public PointF Location
		{
			get
			{
				return ptM;
			}
			set
			{
				ptM = value;

				CalcMainPoints();

				DefineCover();
			} // set
		} // Location

		public PointF[] BasicPoints
		{
			get
			{
				PointF[] pts = new PointF[6];

				pts[0] = ptA;
				pts[1] = ptB;
				pts[2] = ptC;
				pts[3] = ptD;
				pts[4] = ptE;
				pts[5] = ptM;

				return pts;
			} // get
		} // BasicPoints

		/// <summary>
		/// Point A designating end of the arc
		/// </summary>
		public PointF Point_A
		{
			get
			{
				return ptA;
			} // get
		} // Point_A()

		/// <summary>
		/// Point B designating end of the arc
		/// </summary>
		public PointF Point_B
		{
			get
			{
				return ptB;
			} // get
		} // Point_B()

		/// <summary>
		/// Point D designating end of the bottom
		/// </summary>
		public PointF Point_D
		{
			get
			{
				return ptD;
			} // get
		} // Point_D()

		/// <summary>
		/// Point E designating end of the bottom
		/// </summary>
		public PointF Point_E
		{
			get
			{
				return ptE;
			} // get
		} // Point_E()

		/// <summary>
		/// Point M which is allocation point
		/// </summary>
		public PointF Point_M
		{
			get
			{
				return ptM;
			} // get
		} // Point_M()

		/// <summary>
		/// Array of corners of this shape
		/// </summary>
		public PointF[] Corners
		{
			get
			{
				PointF[] pts = new PointF[4];

				pts[0] = ptA;
				pts[1] = ptD;
				pts[2] = ptE;
				pts[3] = ptB;

				return pts;
			} // get
		} // Corners()

		/// <summary>
		/// Minimum rectangle enclosing this shape
		/// </summary>
		public RectangleF RectAround
		{
			get
			{
				return Auxi_Geometry.RectangleAroundPoints(Corners);
			} // get
		} // RectAround()

		/// <summary>
		/// Center point of curvature
		/// </summary>
		public PointF Center_Curvature
		{
			get
			{
				return ptC;
			} // get
			set
			{
				Location = Auxi_Geometry.PointToPoint(value, m_angle, m_rCurvature);
			} // set
		} // Center_Curvature()
		/// <summary>
		/// Radius of curvature
		/// </summary>
		public double RadiusCurvature
		{
			get
			{
				return m_rCurvature;
			} // get
		} // RadiusCurvature()

		/// <summary>
		/// Pair of limits of the Radii capable for current diameter
		/// </summary>
		/// <returns>
		/// Array with values:
		/// #0 - minimum
		/// #1 - maximum
		/// </returns>
		public double[] RadiusRange_forCurrentDiameter()
		{
			// helpers
			double halfMajor = m_diameter/2;

			// The same bounds the constructor clamps to: a hemisphere at the low end and a sagitta
			// of exactly minSagitta at the high end.
			return new double[] {halfMajor, (halfMajor*halfMajor + minSagitta*minSagitta)/(2*minSagitta)};
		} // RadiusRange_forCurrentDiameter()

		/// <summary>
		/// New value of Radius while the diameter is fixed
		/// </summary>
		public double SetRadiusCurvature_forFixedDiameter
		{
			set
			{
				// helpers
				double halfMajor = m_diameter/2;

				// normalization
				double[] dblRange = RadiusRange_forCurrentDiameter();
				// A value outside the range is ignored without any change, not clamped.
				if(dblRange[0] <= value && value <= dblRange[1])
				{
					m_rCurvature = value;
					m_sagitta = m_rCurvature - Math.Sqrt(m_rCurvature*m_rCurvature - halfMajor*halfMajor);
					m_alpha = Math.Asin(halfMajor/m_rCurvature);

					CalcMainPoints();

					DefineCover();
				}
			} // set
		} // SetRadiusCurvature_forFixedDiameter

		/// <summary>
		/// Focal length regarding to the major axis
		/// </summary>
		/// <param name="indexOutside">Common index at outside of the shape</param>
		/// <param name="indexInside">Index inside the shape</param>
		/// <returns>Signed value of the focal length</returns>
		public double FocalLength(double indexOutside, double indexInside)
		{
			// Thin-lens form with one flat face: 1/f = (n_in/n_out - 1)/R, negated because the
			// lens diverges. With the ratio 1.5 and R = 78: f = -156.
			double dblFL =
				-1 / ((indexInside/indexOutside - 1) * (1/m_rCurvature));

			return dblFL;
		} // FocalLength()

		//-----------------------------------------------------

		/// <summary>
		/// A diameter of the shpe determines its space proportions
		/// </summary>
		public double Diameter
		{
			get
			{
				return m_diameter;
			} // get
		} // Diameter()

		/// <summary>
		/// New value of Diameter while the sagitta is fixed
		/// </summary>
		public double SetDiameter_forFixedSagitta
		{
			set
			{
				// normalization
				double minMajor = Math.Max(minDiameter, 2*m_sagitta);
				// The diameter may not be smaller than twice the sagitta, because then the sagitta
				// would exceed the radius; a smaller value is ignored.
				if(minMajor <= value)
				{
					m_diameter = value;

					// helpers
					double halfMajor = m_diameter/2;
					// Radius from chord and sagitta: R = (h² + s²) / (2s). With h = 30 and s = 6:
					// (900 + 36) / 12 = 78.
					m_rCurvature = (halfMajor*halfMajor + m_sagitta*m_sagitta)/(2*m_sagitta);
					m_alpha = Math.Asin(halfMajor/m_rCurvature);

					CalcMainPoints();

					DefineCover();
				}
			} // set
		} // SetDiameter_forFixedSagitta

		/// <summary>
		/// Minimum diameter at current value of radius
		/// </summary>
		public double MinimumDiameter_forCurrentRadius
		{
			get
			{
				// Diameter at which the sagitta falls to minSagitta for the current radius:
				// 2·sqrt(s(2R - s)). With R = 78 and s = 6: 2·sqrt(900) = 60.
				return Math.Max(minDiameter, 2*Math.Sqrt(minSagitta*(2*m_rCurvature - minSagitta)));
			} // get property
		} // MinimumDiameter_forCurrentRadius

		/// <summary>
		/// Pair of limits of the Diameters capable for current radius
		/// </summary>
		/// <returns>
		/// Array with values:
		/// #0 - minimum
		/// #1 - maximum
		/// </returns>
		public double[] DiameterRange_forCurrentRadius()
		{
			// The upper bound 2R is the hemisphere, where halfMajor equals the radius.
			return new double[] {MinimumDiameter_forCurrentRadius, 2*m_rCurvature};
		} // DiameterRange_forCurrentRadius()

		/// <summary>
		/// New value of Diameter while the radius is fixed
		/// </summary>
		public double SetDiameter_forFixedRadiusCurvature
		{
			set
			{
				// normalization
				double[] dblRange = DiameterRange_forCurrentRadius();
				if(dblRange[0] <= value && value <= dblRange[1])
				{
					m_diameter = value;

					// helpers
					double halfMajor = m_diameter/2;
					m_sagitta = m_rCurvature - Math.Sqrt(m_rCurvature*m_rCurvature - halfMajor*halfMajor);
					m_alpha = Math.Asin(halfMajor/m_rCurvature);

					CalcMainPoints();

					DefineCover();
				}
			} // set
		} // SetDiameter_forFixedRadiusCurvature

		/// <summary>
		/// Sagitta of the curved surface
		/// </summary>
		public double Sagitta
		{
			get
			{
				return m_sagitta;
			} // get
		} // Sagitta()

		//-----------------------------------------------------

		/// <summary>
		/// Thickness of the lens on its optic axis
		/// </summary>
		public double Thickness_OnAxis
		{
			get
			{
				return m_thicknessOnAxis;
			} // get
		} // Thickness_OnAxis()

		/// <summary>
		/// Absolute minimum of the diameter of this shape
		/// </summary>
		public static double MinimumDiameter
		{
			get
			{
				return minDiameter;
			} // get
		} // MinimumDiameter()

		public static double MinimumSagitta
		{
			get
			{
				return minSagitta;
			} // get
		} // MinimumSagitta()

		/// <summary>
		/// Presentation of direction of optical axis both
		///		manually or automatically
		/// </summary>
		public bool HorizontalAxis
		{
			get
			{
				// Exact float equality, so this holds only when the angle gives exactly equal
				// coordinates, as after setting 0 or π.
				return ptC.Y == ptM.Y;
			} // get
			set
			{
				if(value)
				{
					// The axis snaps to whichever horizontal direction, 0 or π, is closer to the
					// current angle, so the lens is not turned around.
					if(-Math.PI/2 <= m_angle && m_angle <= Math.PI/2)
					{
						Angle = 0;
					}
					else
					{
						Angle = Math.PI;
					}
				}
			} // set
		} // HorizontalAxis

		/// <summary>
		/// Presentation of direction of optical axis both
		///		manually or automatically
		/// </summary>
		public bool VerticalAxis
		{
			get
			{
				return ptC.X == ptM.X;
			} // get
			set
			{
				if(value)
				{
					if(0 <= m_angle)
					{
						Angle = Math.PI/2;
					}
					else
					{
						Angle = -Math.PI/2;
					}
				}
			} // set
		} // VerticalAxis

		public double AlphaAngle
		{
			get
			{
				return m_alpha;
			} // get
		} // AlphaAngle

		/// <summary>
		/// Direction of optical axis
		///	(in radians)
		/// </summary>
		public double Angle
		{
			get
			{
				return m_angle;
			} // get
			set
			{
				m_angle = Auxi_Common.LimitedRadian(value);

				CalcMainPoints();

				DefineCover();
			} // set
		} // Angle

		/// <summary>
		/// Direction of optical axis
		///	(in degrees)
		/// </summary>
		public double Angle_Degree
		{
			get
			{
				return Auxi_Convert.RadianToDegree(m_angle);
			} // get
			set
			{
				Angle = Auxi_Convert.DegreeToRadian(Auxi_Common.LimitedDegree(value));
			} // set
		} // Angle_Degree

		public double AngleCenterToA
		{
			get
			{
				return Auxi_Geometry.Angle(ptC, ptA);
			} // get
		} // AngleCenterToA

		/// <summary>
		/// Presentation of color of shape
		/// </summary>
		public Color Color
		{
			get
			{
				return m_brush.Color;
			} // get
			set
			{
				m_brush.Color = value;
			} // set
		} // Color

		/// <summary>
		/// Attribute of pen style of optical axis
		/// </summary>
		public Pen PenAxis
		{
			get
			{
				return m_penAxis;
			} // get
			set
			{
				m_penAxis.Color = value.Color;
				m_penAxis.Width = value.Width;
				m_penAxis.DashStyle = value.DashStyle;
			} // set
		} // PenAxis

		/// <summary>
		/// Displayed color of optical axis
		/// </summary>
		public Color Color_Axis
		{
			get
			{
				return m_penAxis.Color;
			} // get
			set
			{
				m_penAxis.Color = value;
			} // set
		} // Color_Axis

		public bool ShowAxis
		{
			get
			{
				return bShow_Axis;
			} // get
			set
			{
				bShow_Axis = value;
			} // set
		} // ShowAxis

		/// <summary>
		/// Displayed anchor points
		/// </summary>
		public bool ShowMarks_All
		{
			get
			{
				return ShowMark_A && ShowMark_B &&
					ShowMark_C &&
					ShowMark_D && ShowMark_E &&
					ShowMark_M;
			} // get
			set
			{
				bShow_markA = value;
				bShow_markB = value;
				bShow_markC = value;
				bShow_markD = value;
				bShow_markE = value;
				bShow_markM = value;
			} // set
		} // ShowMarks_All

		public bool ShowMark_A
		{
			get
			{
				return bShow_markA;
			} // get
			set
			{
				bShow_markA = value;
			} // set
		} // ShowMark_A

		public bool ShowMark_B
		{
			get
			{
				return bShow_markB;
			} // get
			set
			{
				bShow_markB = value;
			} // set
		} // ShowMark_B

		public bool ShowMark_C
		{
			get
			{
				return bShow_markC;
			} // get
			set
			{
				bShow_markC = value;
			} // set
		} // ShowMark_C

		public bool ShowMark_D
		{
			get
			{
				return bShow_markD;
			} // get
			set
			{
				bShow_markD = value;
			} // set
		} // ShowMark_D

		public bool ShowMark_E
		{
			get
			{
				return bShow_markE;
			} // get
			set
			{
				bShow_markE = value;
			} // set
		} // ShowMark_E

		public bool ShowMark_M
		{
			get
			{
				return bShow_markM;
			} // get
			set
			{
				bShow_markM = value;
			} // set
		} // ShowMark_M

		/// <summary>
		/// Displayed names of points
		/// </summary>
		public bool ShowNames_All
		{
			get
			{
				return ShowName_A && ShowName_B &&
					ShowName_C &&
					ShowName_D && ShowName_E &&
					ShowName_M;
			} // get
			set
			{
				bShow_nameA = value;
				bShow_nameB = value;
				bShow_nameC = value;
				bShow_nameD = value;
				bShow_nameE = value;
				bShow_nameM = value;
			} // set
		} // ShowNames_All

		public bool ShowName_A
		{
			get
			{
				return bShow_nameA;
			} // get
			set
			{
				bShow_nameA = value;
			} // set
		} // ShowName_A

		public bool ShowName_B
		{
			get
			{
				return bShow_nameB;
			} // get
			set
			{
				bShow_nameB = value;
			} // set
		} // ShowName_B

		public bool ShowName_C
		{
			get
			{
				return bShow_nameC;
			} // get
			set
			{
				bShow_nameC = value;
			} // set
		} // ShowName_C

		public bool ShowName_D
		{
			get
			{
				return bShow_nameD;
			} // get
			set
			{
				bShow_nameD = value;
			} // set
		} // ShowName_D

		public bool ShowName_E
		{
			get
			{
				return bShow_nameE;
			} // get
			set
			{
				bShow_nameE = value;
			} // set
		} // ShowName_E

		public bool ShowName_M
		{
			get
			{
				return bShow_nameM;
			} // get
			set
			{
				bShow_nameM = value;
			} // set
		} // ShowName_M

		/// <summary>
		/// Displayed font of names of points
		/// </summary>
		public Font Font_PointNames
		{
			get
			{
				return fntPointNames;
			} // get
			set
			{
				fntPointNames = value;

				SizeF sizMeasured = Auxi_Geometry.String_Measure(m_form, "W", fntPointNames);
				shiftLetters = Math.Max(sizMeasured.Height, sizMeasured.Width)*0.7;
			} // set
		} // Font_PointNames

		/// <summary>
		/// Envelope length of names font of points
		/// </summary>
		public double LettersShift
		{
			get
			{
				return shiftLetters;
			} // get
		} // LettersShift

		/// <summary>
		/// Measurement in envelope length of names font of points
		/// </summary>
		public SizeF LettersSize
		{
			get
			{
				return Auxi_Geometry.String_Measure(m_form, "W", fntPointNames);
			} // get
		} // LettersSize

		/// <summary>
		/// Displayed color of names of points
		/// </summary>
		public Color Color_PointNames
		{
			get
			{
				return clrPointNames;
			} // get
			set
			{
				clrPointNames = value;
			} // set
		} // Color_PointNames

		/// <summary>
		/// Displayed color of point markers
		/// </summary>
		public Color Color_PointMarks
		{
			get
			{
				return clrPointMarks;
			} // get
			set
			{
				clrPointMarks = value;
			} // set
		} // Color_PointMarks

		// interine ==================================================================================================================================

		/// <summary>
		/// Value which is up to 'inside' to this shape --- absolute representation
		/// </summary>
		/// <param name="pt">Point to be examined</param>
		/// <returns>Wheter given <b>PointF</b> is inside (or on) the borders of this shape</returns>
		public bool Contains(PointF pt)
		{
			// A point counts as inside when it lies in the ABDE quadrilateral and outside the
			// curvature circle, which removes the concave pocket in front of A-B.
			return Auxi_Geometry.PointInsideConvexPolygon(pt, Corners) &&
				Auxi_Geometry.Distance(ptC, pt) >= m_rCurvature;
		} // Containts()

		/// <summary>
		/// Flag to allow or prohibit reconfiguring of the shape
		///		means able or not to change curvature,
		///		and consequently, its size
		/// </summary>
		public bool Reconfigurable
		{
			get
			{
				return bReconfigurable;
			} // get
			set
			{
				bReconfigurable = value;

				DefineCover();
			} // set
		} // Reconfigurable

		/// <summary>
		/// Flag to allow or prohibit rotation of the shape
		/// </summary>
		public bool Rotatable
		{
			get
			{
				return bRotatable;
			} // get
			set
			{
				bRotatable = value;
			} // set
		} // Rotatable

		/// <summary>
		/// Storage auxilliary values as memory (one-level stack only)
		/// </summary>
		public void StorePosition()
		{
			ptM_stored = ptM;
			rCurve_stored = m_rCurvature;
			diameter_stored = m_diameter;
			angle_stored = m_angle;
		} // StorePosition()

		/// <summary>
		/// Extraction from memory (one-level stack only)
		/// </summary>
		public void RestorePosition()
		{
			// The sagitta and the half-angle are derived from the restored radius and diameter,
			// not stored, so they stay consistent with them.
			ptM = ptM_stored;
			m_rCurvature = rCurve_stored;
			m_diameter = diameter_stored;

			// helpers
			double halfMajor = m_diameter/2;
			m_sagitta = m_rCurvature - Math.Sqrt(m_rCurvature*m_rCurvature - halfMajor*halfMajor);
			m_alpha = Math.Asin(halfMajor/m_rCurvature);

			m_angle = angle_stored;

			CalcMainPoints();

			DefineCover();
		} // RestorePosition()

		/// <summary>
		/// User initialized configuration
		/// </summary>
		/// <param name="onChanged">
		/// <b>EventHandler</b> for reloading the picture
		/// </param>
		/// <param name="ptScreen">Where to show config form</param>
		public virtual void Modify(EventHandler onChanged, Point ptScreen)
		{
			// Only one tuning form is opened at a time; the form is expected to set TuningForm
			// itself, since this method never assigns it.
			if(TuningForm == null)
			{
				Form_Tuning_Lens_ConcaveMeniscus frm =
					NewTuningForm(ptScreen);

				frm.Owner = ParentForm;
				frm.InitParams(this);

				if(onChanged != null)
				{
					// event handler mechanism
					frm.Changed += new EventHandler(onChanged);
				}

				frm.Show();
			}
		} // Modify()

		/// <summary>
		/// New tuning form of this lens; the form of the concave meniscus serves both
		/// </summary>
		protected virtual Form_Tuning_Lens_ConcaveMeniscus NewTuningForm(Point ptScreen)
		{
			return new Form_Tuning_Lens_PlanoConcave(ptScreen);
		} // NewTuningForm()

		/// <summary>
		/// User interface to take parameters in manually and readibly --- pointer to the form instance
		/// </summary>
		public Form TuningForm
		{
			get
			{
				return formTuning;
			} // get
			set
			{
				formTuning = value;
			} // set
		} // TuningForm()

		/// <summary>
		/// Close tuning form if its instance is exist
		/// </summary>
		public void CloseTuningForm()
		{
			if(formTuning != null)
			{
				formTuning.Close();
			}
		} // CloseTuningForm()

		/// <summary>
		/// Showing itself on the paint-sufrace
		/// </summary>
		/// <param name="grfx"><b>Graphics</b> device context of output destination</param>
		public virtual void Draw(Graphics grfx)
		{
			// surface
			float rC = Convert.ToSingle(m_rCurvature);
			RectangleF rect = new RectangleF(ptC.X - rC, ptC.Y - rC,
				2*rC,	2*rC);

			GraphicsPath path = new GraphicsPath();
			
			// filled area of shape
			path.AddArc(rect,
				-Convert.ToSingle(Auxi_Convert.RadianToDegree(m_angle + m_alpha)),
					Convert.ToSingle(Auxi_Convert.RadianToDegree(2*m_alpha)));
			path.AddLine(ptB, ptE);
			path.AddLines(BackFace);
			path.AddLine(ptD, ptA);

			grfx.FillPath(m_brush, path);

			path.Reset();

			// direction of optic axis
			if(bShow_Axis == true)
			{
				grfx.DrawLine(m_penAxis, ptC, ptM);
			}

			// points, representing optic attributes of the lens
			if(bShow_markA == true)
			{
				Auxi_Drawing.FillCircle(grfx, ptA, 2 /*radius*/, clrPointMarks);
			}
			if(bShow_markB == true)
			{
				Auxi_Drawing.FillCircle(grfx, ptB, 2 /*radius*/, clrPointMarks);
			}
			if(bShow_markC == true)
			{
				Auxi_Drawing.FillCircle(grfx, ptC, 2 /*radius*/, clrPointMarks);
			}
			if(bShow_markD == true)
			{
				Auxi_Drawing.FillCircle(grfx, ptD, 2 /*radius*/, clrPointMarks);
			}
			if(bShow_markE == true)
			{
				Auxi_Drawing.FillCircle(grfx, ptE, 2 /*radius*/, clrPointMarks);
			}
			if(bShow_markM == true)
			{
				Auxi_Drawing.FillCircle(grfx, ptM, 2 /*radius*/, clrPointMarks);
			}

			// names of points
			if(bShow_nameA == true)
			{
				Auxi_Drawing.Text(grfx, "A", fntPointNames, 0 /*angle*/, clrPointNames,
					Auxi_Geometry.PointToPoint(ptA, m_angle + Math.PI/2, shiftLetters),
					TextBasis.M);
			}

			if(bShow_nameB == true)
			{
				Auxi_Drawing.Text(grfx, "B", fntPointNames, 0 /*angle*/, clrPointNames,
					Auxi_Geometry.PointToPoint(ptB, m_angle - Math.PI/2, shiftLetters),
					TextBasis.M);
			}

			if(bShow_nameC == true)
			{
				Auxi_Drawing.Text(grfx, "C", fntPointNames, 0 /*angle*/, clrPointNames,
					Auxi_Geometry.PointToPoint(ptC, m_angle - Math.PI/2, shiftLetters),
					TextBasis.M);
			}

			if(bShow_nameD == true)
			{
				Auxi_Drawing.Text(grfx, "D", fntPointNames, 0 /*angle*/, clrPointNames,
					Auxi_Geometry.PointToPoint(ptD, m_angle + Math.PI/2, shiftLetters),
					TextBasis.M);
			}

			if(bShow_nameE == true)
			{
				Auxi_Drawing.Text(grfx, "E", fntPointNames, 0 /*angle*/, clrPointNames,
					Auxi_Geometry.PointToPoint(ptE, m_angle - Math.PI/2, shiftLetters),
					TextBasis.M);
			}

			if(bShow_nameM == true)
			{
				Auxi_Drawing.Text(grfx, "M", fntPointNames, 0 /*angle*/, clrPointNames,
					Auxi_Geometry.PointToPoint(ptM, m_angle - 3*Math.PI/4, shiftLetters),
					TextBasis.M);
			}
		} // Draw()

		/// <summary>
		/// Minimum rectangle enclosing of this shape --- geometrisc area plus names of points if displayed
		/// </summary>
		public RectangleF RectAround_withPointNames()
		{
			RectangleF rectBounds = RectAround;
			SizeF sztLetter = LettersSize;

			// addtional areas
			if(bShow_Axis == true)
			{
				rectBounds = RectangleF.Union(rectBounds,
					Auxi_Geometry.RectangleAroundPoints(this.BasicPoints));
			}

			if(bShow_nameA == true)
			{
				rectBounds = RectangleF.Union(rectBounds,
					Auxi_Geometry.RectangleAroundPoints(
						Auxi_Geometry.StringsRectangle_SpecialPoints(sztLetter, 0 /*angle*/,
						Auxi_Geometry.PointToPoint(ptA, m_angle + Math.PI/2, shiftLetters),
						TextBasis.M)));
			}

			if(bShow_nameB == true)
			{
				rectBounds = RectangleF.Union(rectBounds,
					Auxi_Geometry.RectangleAroundPoints(
						Auxi_Geometry.StringsRectangle_SpecialPoints(sztLetter, 0 /*angle*/,
						Auxi_Geometry.PointToPoint(ptB, m_angle - Math.PI/2, shiftLetters),
						TextBasis.M)));
			}

			if(bShow_nameC == true)
			{
				rectBounds = RectangleF.Union(rectBounds,
					Auxi_Geometry.RectangleAroundPoints(
						Auxi_Geometry.StringsRectangle_SpecialPoints(sztLetter, 0 /*angle*/,
						Auxi_Geometry.PointToPoint(ptC, m_angle - Math.PI/2, shiftLetters),
						TextBasis.M)));
			}

			if(bShow_nameD == true)
			{
				rectBounds = RectangleF.Union(rectBounds,
					Auxi_Geometry.RectangleAroundPoints(
						Auxi_Geometry.StringsRectangle_SpecialPoints(sztLetter, 0 /*angle*/,
						Auxi_Geometry.PointToPoint(ptD, m_angle + Math.PI/2, shiftLetters),
						TextBasis.M)));
			}

			if(bShow_nameE == true)
			{
				rectBounds = RectangleF.Union(rectBounds,
					Auxi_Geometry.RectangleAroundPoints(
						Auxi_Geometry.StringsRectangle_SpecialPoints(sztLetter, 0 /*angle*/,
						Auxi_Geometry.PointToPoint(ptE, m_angle - Math.PI/2, shiftLetters),
						TextBasis.M)));
			}

			if(bShow_nameM == true)
			{
				rectBounds = RectangleF.Union(rectBounds,
					Auxi_Geometry.RectangleAroundPoints(
						Auxi_Geometry.StringsRectangle_SpecialPoints(sztLetter, 0 /*angle*/,
						Auxi_Geometry.PointToPoint(ptM, m_angle - 3*Math.PI/4, shiftLetters),
						TextBasis.M)));
			}

			return rectBounds;
		} // RectAround_withPointNames()

		/// <summary>
		/// Moves the cursor without letting the mover react on it
		/// </summary>
		/// <param name="pt">New point of the cursor on the form</param>
		private void AdjustCursorPosition(PointF pt)
		{
			// Block reading mouse position
			m_supervisor.MouseTraced = false;

			// Move mose as it is on the screen
			Cursor.Position = m_form.PointToScreen(Point.Round(pt));

			// Fit reading the mouse again
			m_supervisor.MouseTraced = true;
		} // AdjustCursorPosition()

		/// <summary>
		/// To establish which are under mouse nodes of the object and what is its behaviour on the movement
		/// </summary>
		/// <value>
		/// No return value. But, depends on its settings, only certain nodes of cover
		///	  define space of the object instance
		/// </value>
		public override void DefineCover()
		{
			// the shape itself is to think of
			CoverNode[] cns = new CoverNode[Node_Body + 1];

			// cover nodes to move single corners
			if(Reconfigurable)
			{
				// radius of 'bumps' to highlight single corners
				float rCorner = 4f;

				cns[Node_Point_A] = new CoverNode(Node_Point_A,	ptA, rCorner);
				cns[Node_Point_B] = new CoverNode(Node_Point_B,	ptB, rCorner);

				cns[Node_End_AD] = new CoverNode(Node_End_AD, ptA, ptD);
				cns[Node_End_BE] = new CoverNode(Node_End_BE, ptB, ptE);
			}
			else
			{
				// When the lens is not reconfigurable the slots are filled with empty nodes,
				// keeping the node numbers the same for Press and MoveNode.
				for(int i=Node_Point_A; i<=Node_End_BE; i++)
				{
					cns[i] = new CoverNode(i);
				}
			}

			// transparent circle of curvature
			cns[Node_Transp] = new CoverNode(Node_Transp, ptC, m_rCurvature, Behaviour.Transparent);

			// the shape ifself
			cns[Node_Body] = new CoverNode(Node_Body, Corners);

			// assembling all
			cover = new Cover(BackNodes(cns));

			// cursors are changed depend on current direction of the axis
			if(HorizontalAxis == true)
			{
				// corners
				cover.SetCursor(NodeShape.Circle,
					Cursors.SizeWE);
				// borders
				cover.SetCursor(NodeShape.Strip,
					Cursors.SizeNS);
			}
			else
			if(VerticalAxis == true)
			{
				// corners
				cover.SetCursor(NodeShape.Circle,
					Cursors.SizeNS);
				// borders
				cover.SetCursor(NodeShape.Strip,
					Cursors.SizeWE);
			}

			// also the state of mover behaviour as a whole
			if(Movable == false)
			{
				cover.SetCursor(NodeShape.Polygon,
					Cursors.NoMove2D);
			}

			// definition of transparency
			if(TransparentForMover == true)
			{
				cover.SetBehaviour(Behaviour.Transparent);
			}
		} // DefineCover

		/// <summary>
		/// [Mouse event handler] To initiallize move operations (to apply with);
		///		representation of catching and moving according to chosen node of cover
		/// </summary>
		/// <param name="ptMouse">Contact point</param>
		/// <param name="catcher">Caught by the left or right button of the mouse (or neither)</param>
		/// <param name="iNode">Number of the node catches the <i>mouse</i> in the cover</param>
		/// <value>
		/// No return value. But, depends on <b>catcher</b> and <b>iNode</b>, major points
		///		are recalculated and cover of this graphical object is changed.
		/// </value>
 		public void Press(Point ptMouse, MouseButtons catcher,
			int iNode)
		{
			// Each press saves the state, so RestorePosition undoes only the latest drag.
			StorePosition();

			ptPressed = ptMouse;

			if(catcher == MouseButtons.Left)
			{
				if(iNode == Node_Point_A || iNode == Node_Point_B)
				{
					if(iNode == Node_Point_A)
					{
						ptPressed = ptA;
						PointF ptToMoveEndBox = Auxi_Geometry.PointToPoint(ptM, m_angle + Math.PI/2, m_diameter/2);
						// A corner drag keeps the cursor on a segment parallel to the axis, from a
						// sagitta of minSagitta out to half the diameter, which limits the sagitta
						// to that range.
						ptEndIn = Auxi_Geometry.PointToPoint(ptToMoveEndBox, m_angle + Math.PI/*opposite*/, minSagitta);
						ptEndOut = Auxi_Geometry.PointToPoint(ptToMoveEndBox, m_angle + Math.PI/*opposite*/, m_diameter/2);
					}
					else
					{
						ptPressed = ptB;
						PointF ptToMoveEndBox = Auxi_Geometry.PointToPoint(ptM, m_angle - Math.PI/2, m_diameter/2);
						ptEndIn = Auxi_Geometry.PointToPoint(ptToMoveEndBox, m_angle + Math.PI/*opposite*/, minSagitta);
						ptEndOut = Auxi_Geometry.PointToPoint(ptToMoveEndBox, m_angle + Math.PI/*opposite*/, m_diameter/2);
					}
				}
				else
				if(iNode < Node_Body)
				{
					double anc;
					if(iNode == Node_End_AD)
					{
						ptPressed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptA, ptD);
							anc = m_angle + Math.PI/2;
					}
					else
					{
						ptPressed = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptB, ptE);
							anc = m_angle - Math.PI/2;
					}
					ptTmp = Auxi_Geometry.Middle(ptD, ptE);
					PointF ptToMoveEndBox = Auxi_Geometry.Segment_NearestPoint(ptPressed, ptC, ptTmp);

					// A border drag runs across the axis, from at least half of minDiameter (or
					// the sagitta, if larger) outward, limiting the new diameter from below.
					ptEndIn = Auxi_Geometry.PointToPoint(ptToMoveEndBox, anc, Math.Max(minDiameter/2, m_sagitta));
					ptEndOut = Auxi_Geometry.PointToPoint(ptToMoveEndBox, anc, 4000/*some very long length*/);
				}
				else
				{
					ptPressed = ptMouse;
				}

				AdjustCursorPosition(ptPressed);

			} // left mouse button
			else
			if(	bRotatable == true &&
				catcher == MouseButtons.Right)
			{
				double angRotated = Auxi_Geometry.Angle(ptM, ptMouse);

				// Keeps the offset between the clicked direction and the axis, so the lens does
				// not jump when rotation starts off its axis.
				compensation = Auxi_Common.LimitedRadian(angRotated - m_angle);
			} // right mouse button
		} // Press()

		/// <summary>
		/// To move whole object
		///		(positional difference has to be in pixes)
		/// </summary>
		/// <param name="dx">Local shift by X</param>
		/// <param name="dy">Local shift by Y</param>
		/// <value>
		/// No return value. But, according to passed parameters, this graphical object
		///		is changed its location.
		/// </value>
		public override void Move(int dx, int dy)
		{
			// shifting itslef by the attributes just to draw it
			Size mouseLocalTrip = new Size(dx, dy);
			// Every stored point is shifted, so CalcMainPoints is not needed; all the points move
			// together by the same whole-pixel amount.
			ptA += mouseLocalTrip;
			ptB += mouseLocalTrip;

			ptC += mouseLocalTrip;

			ptD += mouseLocalTrip;
			ptE += mouseLocalTrip;

			ptM += mouseLocalTrip;
		} // Move()

		/// <summary>
		/// [Mouse event handler] To get moving (route of mouse cursor by <i>dx, dy</i>),
		///		applying it to different control operations thankfully;
		///		fixing left and right buttons of the mouse.
		/// </summary>
		/// <param name="iNode">Number of the caught node</param>
		/// <param name="dx">Local shift by X</param>
		/// <param name="dy">Local shift by Y</param>
		/// <param name="ptMouse">Actual point at the cursor</param>
		/// <param name="catcher">Caught by the left or right button of the mouse (or neither)</param>
		/// <returns>
		/// True if any modifications were made by moving the mouse,
		///		i.e. something has been been moved.
		/// </returns>
		public override bool MoveNode(int iNode,
			int dx, int dy,
			Point ptMouse, MouseButtons catcher)
		{
			bool bStatus = false;		// pessimistic, not modified by default

			if(catcher == MouseButtons.Left)
			{

				if(iNode == Node_Point_D || iNode == Node_Point_E)
				{
					// the chord D-E of a curved back face follows the mouse along the axis
					BackSagitta = Auxi_Geometry.Distance(BackVertex, ptMouse) *
						Math.Cos(Auxi_Geometry.Angle(BackVertex, ptMouse) - m_angle);

					CalcMainPoints();

					bStatus = true;
				} // ends of a curved back face
				else
				if(iNode == Node_Point_A || iNode == Node_Point_B)
				{
					PointF ptTarget = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);

					AdjustCursorPosition(ptTarget);

					// helpers
					double halfMajor = m_diameter/2;

					PointF ptToMoveOuterTrace = Auxi_Geometry.Segment_NearestPoint(ptTarget, ptC, ptM);
					// The sagitta is the distance of the projected cursor from M; the
					// half-diameter stays fixed and the radius follows.
					m_sagitta = Auxi_Geometry.Distance(ptToMoveOuterTrace, ptM);
					m_rCurvature = (halfMajor*halfMajor + m_sagitta*m_sagitta)/(2*m_sagitta);
					m_alpha = Math.Asin(halfMajor/m_rCurvature);

					CalcMainPoints();

					bStatus = true;
				} // one of corners ('half-thickness' of lens)
				else
				if(iNode < Node_Body)
				{
					PointF ptTarget = Auxi_Geometry.Segment_NearestPoint(ptMouse, ptEndIn, ptEndOut);
					AdjustCursorPosition(ptTarget);

					// helpers
					double halfMajor = Auxi_Geometry.Distance_PointLine(ptTarget, ptC, ptTmp);

					m_diameter = 2*halfMajor;

					// Here the sagitta stays fixed and the radius is recomputed for the new
					// diameter.
					m_rCurvature = (halfMajor*halfMajor + m_sagitta*m_sagitta)/(2*m_sagitta);
					m_alpha = Math.Asin(halfMajor/m_rCurvature);

					CalcMainPoints();

					bStatus = true;
				} // ends of axis (diameter length only)
				else
				{
					if(Movable == true)
					{
						Move(dx, dy);

						bStatus = true;
					} // not keeping on the assigned attitude
					else
					{
						// A lens that cannot move is held in place by sending the cursor back to
						// where it was pressed.
						AdjustCursorPosition(ptPressed);
					} // keeping assigned attitude
				} // center of mass (general shifting)
			} // left mouse button
			else
			if(catcher == MouseButtons.Right)
			{
				if(bRotatable == true)
				{
					double angRotated = Auxi_Geometry.Angle(ptM, ptMouse);

					// The angle is not limited here, unlike the Angle setter, so it can leave the
					// range LimitedRadian keeps.
					m_angle = angRotated - compensation;

					CalcMainPoints();

					bStatus = true;
				} // rotatable
				else
				{
					AdjustCursorPosition(ptPressed);
				} // not rotatable
			} //  right mouse button

			return bStatus;
		} // MoveNode()

		// registry handling ==================================================================================================================================

		/// <summary>
		/// Saving all necessary parameters in the Registry
		/// </summary>
		/// <param name="regkey">Handler of storage place in the Registry</param>
		/// <param name="strAdd">Unique (as an identifier of saved setting) string for follow allocation</param>
		public void IntoRegistry(RegistryKey regkey, String strAdd)
		{
			// Any exception during the write is swallowed, so a failed save leaves the registry
			// unchanged and reports nothing to the caller.
			try
			{

			// Push into Registry
			regkey.SetValue(nameMain + strAdd, new String[]
			{
				m_version.ToString(),

				ptM.X.ToString(),
				ptM.Y.ToString(),
				m_rCurvature.ToString(),
				m_diameter.ToString(),
				m_angle.ToString(),

				this.Color.A.ToString(),
				this.Color.R.ToString(),
				this.Color.G.ToString(),
				this.Color.B.ToString(),

				bShow_Axis.ToString(),
				m_penAxis.Color.A.ToString(),
				m_penAxis.Color.R.ToString(),
				m_penAxis.Color.G.ToString(),
				m_penAxis.Color.B.ToString(),
				m_penAxis.Width.ToString(),
				((int)m_penAxis.DashStyle).ToString(),

				bShow_markA.ToString(),
				bShow_markB.ToString(),

				bShow_markC.ToString(),

				bShow_markD.ToString(),
				bShow_markE.ToString(),

				bShow_markM.ToString(),

				clrPointMarks.A.ToString(),
				clrPointMarks.R.ToString(),
				clrPointMarks.G.ToString(),
				clrPointMarks.B.ToString(),

				bShow_nameA.ToString(),
				bShow_nameB.ToString(),

				bShow_nameC.ToString(),

				bShow_nameD.ToString(),
				bShow_nameE.ToString(),

				bShow_nameM.ToString(),

				clrPointNames.A.ToString(),
				clrPointNames.R.ToString(),
				clrPointNames.G.ToString(),
				clrPointNames.B.ToString(),

				fntPointNames.Name.ToString(),
				fntPointNames.SizeInPoints.ToString(),
				((int)fntPointNames.Style).ToString(),

				this.Reconfigurable.ToString(),
				this.Rotatable.ToString(),
				this.Movable.ToString(),
				this.TransparentForMover.ToString()
			},
			RegistryValueKind.MultiString);

			if(BackFaceValues != null)
			{
				regkey.SetValue(nameMain + "Back_" + strAdd, BackFaceValues, RegistryValueKind.MultiString);
			}

			}
			catch
			{
			}
		} // IntoRegistry()

		/// <summary>
		/// Restoring the object from the parameters saved in the Registry
		/// </summary>
		/// <param name="frm">Form owner of this object</param>
		/// <param name="mvr">The mover to command it</param>
		/// <param name="regkey">Handler of storage place in the Registry</param>
		/// <param name="strAdd">Unique (as an identifier of saved setting) string for follow allocation</param>
		/// <returns>
		/// New instance of the <b>Lens_PlanoConcave</b> or nothing if assembling failed.
		/// </returns>
		public static Lens_PlanoConcave FromRegistry(Form frm, Mover mvr, RegistryKey regkey, String strAdd)
		{
			return FromRegistry(frm, mvr, regkey, strAdd,
				(pt, rCurve, diameter, angleDeg, clr) => new Lens_PlanoConcave(frm, mvr, pt, rCurve, diameter, angleDeg, clr));
		} // FromRegistry()

		/// <summary>
		/// Restoring a lens of this or a derived type, which the given constructor makes
		/// </summary>
		protected static T FromRegistry<T>(Form frm, Mover mvr, RegistryKey regkey, String strAdd,
			Func<PointF, double, double, double, Color, T> create) where T : Lens_PlanoConcave
		{
			try
			{

			// Pull from Registry
			string[] strData = (string[])regkey.GetValue(nameMain + strAdd);

			// Only a value with exactly 44 entries and a first entry of 817 is accepted; any other
			// count or version returns null rather than a partly restored lens.
			if(	frm != null &&
				mvr != null &&
				strData != null && strData.Length == 44 &&
				Convert.ToInt32(strData[0]) == 817		// current version only
				)
			{
				// Entry 5 holds the angle in radians, but the constructor takes degrees, so it is
				// converted back here; entries 1-2 are the point M and entries 6-9 the body color.
				T ishow_result =
					create(
						Auxi_Convert.ToPointF(strData, 1),
						Convert.ToDouble(strData[3]),
						Convert.ToDouble(strData[4]),
						Auxi_Convert.RadianToDegree(Convert.ToDouble(strData[5])),
						Auxi_Convert.ToColor(strData, 6));

				if(ishow_result != null)
				{
					// appearance of optical axis
					ishow_result.ShowAxis = Convert.ToBoolean(strData[10]);
					// The pen takes entries 11-16: four color channels, the width and the dash
					// style as an integer, in the order IntoRegistry writes them.
					ishow_result.PenAxis = Auxi_Convert.ToPen(strData, 11);

					// flags to show each mark
					ishow_result.ShowMark_A = Convert.ToBoolean(strData[17]);
					ishow_result.ShowMark_B = Convert.ToBoolean(strData[18]);
					ishow_result.ShowMark_C = Convert.ToBoolean(strData[19]);
					ishow_result.ShowMark_D = Convert.ToBoolean(strData[20]);
					ishow_result.ShowMark_E = Convert.ToBoolean(strData[21]);
					ishow_result.ShowMark_M = Convert.ToBoolean(strData[22]);
					ishow_result.Color_PointMarks = Auxi_Convert.ToColor(strData, 23);

					// flags to show each name
					ishow_result.ShowName_A = Convert.ToBoolean(strData[27]);
					ishow_result.ShowName_B = Convert.ToBoolean(strData[28]);
					ishow_result.ShowName_C = Convert.ToBoolean(strData[29]);
					ishow_result.ShowName_D = Convert.ToBoolean(strData[30]);
					ishow_result.ShowName_E = Convert.ToBoolean(strData[31]);
					ishow_result.ShowName_M = Convert.ToBoolean(strData[32]);
					ishow_result.Color_PointNames = Auxi_Convert.ToColor(strData, 33);

					// The font takes entries 37-39: name, size in points and style as an integer.
					// Setting it through the property also recomputes the label offset.
					ishow_result.Font_PointNames = Auxi_Convert.ToFont(strData, 37);

					// interactive parameters
					ishow_result.Reconfigurable = Convert.ToBoolean(strData[40]);
					ishow_result.Rotatable = Convert.ToBoolean(strData[41]);
					ishow_result.Movable = Convert.ToBoolean(strData[42]);
					ishow_result.TransparentForMover = Convert.ToBoolean(strData[43]);

					// a curved back face of a derived lens
					string[] strBack = (string[])regkey.GetValue(nameMain + "Back_" + strAdd);
					if(strBack != null)
					{
						ishow_result.BackFaceValues = strBack;
					}
				} // 'master' has been created

				return ishow_result;
			}

			return null;
			}
			catch
			{
				// A malformed number, boolean or color in the stored data lands here and yields
				// null, the same result as a missing value.
				return null;
			}
		} // FromRegistry()

	} // Lens_PlanoConcave
} // namespace UserDrivenApplications

using System;

namespace MoveGraphLibrary{

	/// <summary>
	/// A pair of coefficients that place a point relative to a rectangle: Xcoef along its width,
	/// Ycoef along its height.
	/// </summary>
	public class PairCoef{

		double xcoef, ycoef;

		public PairCoef(double xcoef, double ycoef){
			this.xcoef = xcoef;
			this.ycoef = ycoef;
		}

		public double Xcoef{ get{ return xcoef; } }
		public double Ycoef{ get{ return ycoef; } }
	}
}

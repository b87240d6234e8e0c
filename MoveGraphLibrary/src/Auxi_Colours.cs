using System;
using System.Drawing;

namespace MoveGraphLibrary{

	/// <summary>
	/// Colour helpers. Transparency is a coefficient from 0 (opaque, A = 255) to 1 (invisible, A = 0);
	/// Transparency(TransparentColor(clr, t)) gives t back within 1/255.
	/// </summary>
	public static class Auxi_Colours{

		// The palette of ColorPredefined: distinct colours readable on a light background.
		private static readonly Color[] clrsPredefined = new Color[] {
			Color.Blue, Color.Red, Color.Green, Color.Magenta, Color.DarkOrange, Color.DarkCyan,
			Color.Brown, Color.Olive, Color.Purple, Color.DeepPink, Color.SteelBlue, Color.Gold,
			Color.DarkGreen, Color.Navy, Color.Maroon, Color.Teal, Color.Gray, Color.YellowGreen };

		// The palette of the plot lines: the darker ones first, so the first lines stand out.
		private static readonly Color[] clrsPlotLines = new Color[] {
			Color.Blue, Color.Red, Color.Green, Color.Magenta, Color.DarkOrange, Color.DarkCyan,
			Color.Brown, Color.Purple, Color.Olive, Color.Black };

		/// <summary>Transparency of the colour: 1 - A/255.</summary>
		public static double Transparency(Color clr){
			return 1.0 - clr.A / 255.0;
		}//Transparency

		/// <summary>The same R, G, B with A = 255 * (1 - coef); coef is clamped to [0, 1].</summary>
		public static Color TransparentColor(Color clr, double coef){
			coef = Math.Min(1.0, Math.Max(0.0, coef));
			return Color.FromArgb((int)Math.Round(255 * (1.0 - coef)), clr.R, clr.G, clr.B);
		}//TransparentColor

		/// <summary>The same R, G, B with A = 255.</summary>
		public static Color NontransparentColor(Color clr){
			return Color.FromArgb(255, clr);
		}//NontransparentColor

		/// <summary>Linear mix of the two colours (all four channels): coef 0 gives clr0, 1 gives clr1; coef is clamped to [0, 1].</summary>
		public static Color IntermediateColor(double coef, Color clr0, Color clr1){
			coef = Math.Min(1.0, Math.Max(0.0, coef));
			return Color.FromArgb(Mix(clr0.A, clr1.A, coef), Mix(clr0.R, clr1.R, coef),
			                      Mix(clr0.G, clr1.G, coef), Mix(clr0.B, clr1.B, coef));
		}//IntermediateColor

		private static int Mix(int v0, int v1, double coef){
			return (int)Math.Round(v0 + (v1 - v0) * coef);
		}//Mix

		/// <summary>The i-th colour of a fixed palette; any i is accepted, the palette repeats.</summary>
		public static Color ColorPredefined(int i){
			int n = clrsPredefined.Length;
			return clrsPredefined[((i % n) + n) % n];
		}//ColorPredefined

		/// <summary>n colours changing evenly from clr0 (first) to clr1 (last); one colour is clr0, n &lt; 1 gives an empty array.</summary>
		public static Color[] SmoothChangedColors(int n, Color clr0, Color clr1){
			Color[] clrs = new Color[Math.Max(0, n)];
			for (int i = 0; i < clrs.Length; i++)
				clrs[i] = (n == 1) ? clr0 : IntermediateColor((double)i / (n - 1), clr0, clr1);
			return clrs;
		}//SmoothChangedColors

		/// <summary>True when the two colours have the same A, R, G, B (names are ignored).</summary>
		public static bool EqualColors(Color clr0, Color clr1){
			return clr0.ToArgb() == clr1.ToArgb();
		}//EqualColors

		/// <summary>A copy of the palette for the lines of a plotting area.</summary>
		public static Color[] PlotLineColors{
			get { return (Color[])clrsPlotLines.Clone(); }
		}//PlotLineColors
	}
}

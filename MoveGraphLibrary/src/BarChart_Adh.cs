using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A BarChart seen through the names of Form_Tuning_BarChart: the filling is given by its two
	/// ends (FillingFrom, FillingTo), the frame is the Underlayer border, the grid from the text
	/// scale is the vertical grid and the grid from the numbers is the horizontal one.
	/// </summary>
	public class BarChart_Adh : BarChart
	{
		bool bBackAsAround = false;
		Form_Tuning_BarChart m_formTuning = null;

		public BarChart_Adh(Form frm, RectangleF rc, string[] texts, double[,] values, double fMin, double fMax, List<Color> colors)
			: base(frm, rc, texts, values, fMin, fMax, colors)
		{ }

		public Form_Tuning_BarChart TuningForm
		{
			get { return m_formTuning; }
			set { m_formTuning = value; }
		}

		/// <summary>A copy of the given list is taken.</summary>
		public new List<Color> Colors
		{
			get { return m_colors; }
			set { m_colors = new List<Color>(value); }
		}
		public void DeleteColor(int iColor)
		{
			m_colors.RemoveAt(iColor);
		}
		public double[,] Bars { get { return m_values; } }

		public double FillingFrom
		{
			get { return EmptyStartPart; }
			set { FillCoefficients(value, FillingTo - value); }
		}
		public double FillingTo
		{
			get { return EmptyStartPart + ColoredPart; }
			set { FillCoefficients(EmptyStartPart, value - EmptyStartPart); }
		}

		public Color ColorAround { get { return formParent.BackColor; } }
		public bool BackAsAround
		{
			get { return bBackAsAround; }
			set { bBackAsAround = value; }
		}
		public Color BackColor
		{
			get { return Underlayer.BackColor; }
			set { Underlayer.BackColor = value; }
		}

		public Color FrameColor
		{
			get { return Underlayer.BorderColor; }
			set { Underlayer.BorderColor = value; }
		}
		public DashStyle FrameStyle
		{
			get { return Underlayer.BorderStyle; }
			set { Underlayer.BorderStyle = value; }
		}
		/// <summary>True while any border is shown; setting it shows or hides all four.</summary>
		public bool ShowFrame
		{
			get { return Array.IndexOf(Underlayer.ShowBorders, true) >= 0; }
			set { Underlayer.ShowBorders = new bool[] { value, value, value, value }; }
		}

		public Color GridFromText_Color
		{
			get { return Underlayer.VerGridColor; }
			set { Underlayer.VerGridColor = value; }
		}
		public DashStyle GridFromText_Style
		{
			get { return Underlayer.VerGridStyle; }
			set { Underlayer.VerGridStyle = value; }
		}
		public bool ShowGridFromText
		{
			get { return Underlayer.ShowVerGrid; }
			set { Underlayer.ShowVerGrid = value; }
		}
		public Color GridFromNumbers_Color
		{
			get { return Underlayer.HorGridColor; }
			set { Underlayer.HorGridColor = value; }
		}
		public DashStyle GridFromNumbers_Style
		{
			get { return Underlayer.HorGridStyle; }
			set { Underlayer.HorGridStyle = value; }
		}
		public bool ShowGridFromNumbers
		{
			get { return Underlayer.ShowHorGrid; }
			set { Underlayer.ShowHorGrid = value; }
		}

		public Scale NumbersScale { get { return NumScale; } }
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A 3-D bar chart on XYZcoordinates: one ThreeColorTower per value, whose top, face and side
	/// take the colours of its row. The towers of a row stand along the X axis (RowAlongX) or along
	/// the Y axis (RowAlongY). InRowCoef and AcrossRowCoef are the shares of a cell that a tower
	/// takes along and across its row. Texts of the rows and columns are written at the start of the
	/// lines along the left (Y) and the right (X) axes: the "left" texts are those of the lines that
	/// run along X. Each text set has its rotation centre at a shift from its point on the axis, and
	/// its angle, or the angle of the axis when ParallelAxis is set.
	/// </summary>
	public class Skyscrapers : GraphicalObject
	{
		XYZcoordinates xyz;
		double[,] values;		// [row, column]
		string[] textsRows, textsCols;
		SkyscrapersDrawing order = SkyscrapersDrawing.RowAlongX;
		double coefInRow = 0.6, coefAcrossRow = 0.6;
		Color[] clrTop, clrFace, clrSide;
		bool bShowEdges = true;
		Color clrEdges = Color.DarkGray;
		bool bShowNumbers = false;
		Color clrNumbers = Color.Black;
		Font fntNumbers = new Font("Arial", 8);
		SkyscrapersNumbersDrawing numbersDrawing = SkyscrapersNumbersDrawing.Automatic;
		bool bShowTextsRows = true, bShowTextsCols = true;
		Color clrTextsRows = Color.Black, clrTextsCols = Color.Black;
		Font fntTextsRows = new Font("Arial", 9), fntTextsCols = new Font("Arial", 9);
		Size szLeft = new Size(-6, 0), szRight = new Size(6, 0);
		TextBasis basisLeft = TextBasis.E, basisRight = TextBasis.W;
		double angleLeft = 0, angleRight = 0;
		bool bParallelLeft = false, bParallelRight = false;
		Form_SkyscrapersParams form = null;

		/// <summary>values[row, column]; the texts may be null or shorter than the rows and columns.</summary>
		public Skyscrapers(XYZcoordinates coor, double[,] vals, string[] rowTexts, string[] colTexts)
		{
			xyz = coor;
			values = vals;
			textsRows = rowTexts ?? new string[0];
			textsCols = colTexts ?? new string[0];
			int nRows = values.GetLength(0);
			clrTop = new Color[nRows];
			clrFace = new Color[nRows];
			clrSide = new Color[nRows];
			for (int i = 0; i < nRows; i++)
			{
				clrFace[i] = Auxi_Colours.ColorPredefined(i);
				clrTop[i] = ControlPaint.Light(clrFace[i]);
				clrSide[i] = ControlPaint.Dark(clrFace[i]);
			}
		}

		public Form_SkyscrapersParams ParamsForm { get { return form; } set { form = value; } }
		public int Rows { get { return values.GetLength(0); } }
		public SkyscrapersDrawing DrawOrder { get { return order; } set { order = value; } }
		public double InRowCoef { get { return coefInRow; } set { coefInRow = Math.Min(Math.Max(value, 0.0), 1.0); } }
		public double AcrossRowCoef { get { return coefAcrossRow; } set { coefAcrossRow = Math.Min(Math.Max(value, 0.0), 1.0); } }

		public Color ColorTop(int iRow) { return clrTop[iRow]; }
		public Color ColorFace(int iRow) { return clrFace[iRow]; }
		public Color ColorSide(int iRow) { return clrSide[iRow]; }
		public void SetColorTop(int iRow, Color clr) { clrTop[iRow] = clr; }
		public void SetColorFace(int iRow, Color clr) { clrFace[iRow] = clr; }
		public void SetColorSide(int iRow, Color clr) { clrSide[iRow] = clr; }

		public bool ShowEdges { get { return bShowEdges; } set { bShowEdges = value; } }
		public Color ColorEdges { get { return clrEdges; } set { clrEdges = value; } }
		public bool ShowNumbers { get { return bShowNumbers; } set { bShowNumbers = value; } }
		public Color ColorNumbers { get { return clrNumbers; } set { clrNumbers = value; } }
		public Font FontNumbers { get { return fntNumbers; } set { fntNumbers = value; } }
		public SkyscrapersNumbersDrawing NumbersDrawing { get { return numbersDrawing; } set { numbersDrawing = value; } }

		public bool ShowTextsRows { get { return bShowTextsRows; } set { bShowTextsRows = value; } }
		public bool ShowTextsCols { get { return bShowTextsCols; } set { bShowTextsCols = value; } }
		public Color ColorTextsRows { get { return clrTextsRows; } set { clrTextsRows = value; } }
		public Color ColorTextsCols { get { return clrTextsCols; } set { clrTextsCols = value; } }
		public Font FontTextsRows { get { return fntTextsRows; } set { fntTextsRows = value; } }
		public Font FontTextsCols { get { return fntTextsCols; } set { fntTextsCols = value; } }

		/// <summary>Shift of the rotation centre of the left texts from their points on the left axis.</summary>
		public Size AnchorToRotCenter_Left { get { return szLeft; } set { szLeft = value; } }
		public Size AnchorToRotCenter_Right { get { return szRight; } set { szRight = value; } }
		public TextBasis RotationCenter_Left { get { return basisLeft; } }
		public TextBasis RotationCenter_Right { get { return basisRight; } }
		public void SetRotationCenter_Left(TextBasis basis, Size shift) { basisLeft = basis; szLeft = shift; }
		public void SetRotationCenter_Right(TextBasis basis, Size shift) { basisRight = basis; szRight = shift; }
		/// <summary>Angle of the left texts, radians, counterclockwise.</summary>
		public double TextsAngle_Left { get { return angleLeft; } set { angleLeft = value; } }
		public double TextsAngle_Right { get { return angleRight; } set { angleRight = value; } }
		/// <summary>The left texts run along the X axis (the lines they name), whatever TextsAngle_Left is.</summary>
		public bool ParallelAxis_Left { get { return bParallelLeft; } set { bParallelLeft = value; } }
		/// <summary>The right texts run along the Y axis, whatever TextsAngle_Right is.</summary>
		public bool ParallelAxis_Right { get { return bParallelRight; } set { bParallelRight = value; } }

		int CountX { get { return order == SkyscrapersDrawing.RowAlongX ? values.GetLength(1) : values.GetLength(0); } }
		int CountY { get { return order == SkyscrapersDrawing.RowAlongX ? values.GetLength(0) : values.GetLength(1); } }

		public void Draw(Graphics grfx)
		{
			xyz.Draw(grfx);
			int nX = CountX, nY = CountY;
			if (nX == 0 || nY == 0)
				return;
			double sx = xyz.XLength / nX, sy = xyz.YLength / nY;
			double max = 0;
			foreach (double v in values)
				max = Math.Max(max, v);
			double scaleZ = max > 0 ? xyz.ZLength / max : 0;
			double cx = order == SkyscrapersDrawing.RowAlongX ? coefInRow : coefAcrossRow;
			double cy = order == SkyscrapersDrawing.RowAlongX ? coefAcrossRow : coefInRow;
			double cosX = Math.Cos(xyz.XAxisAngle_Radian), sinX = Math.Sin(xyz.XAxisAngle_Radian);
			double cosY = Math.Cos(xyz.YAxisAngle_Radian), sinY = Math.Sin(xyz.YAxisAngle_Radian);
			// From the back to the front, so the nearer towers cover the farther ones.
			for (int sum = nX + nY - 2; sum >= 0; sum--)
			{
				for (int ix = Math.Min(sum, nX - 1); ix >= 0 && sum - ix < nY; ix--)
				{
					int iy = sum - ix;
					int iRow = order == SkyscrapersDrawing.RowAlongX ? iy : ix;
					int iCol = order == SkyscrapersDrawing.RowAlongX ? ix : iy;
					double h = Math.Max(0, values[iRow, iCol]) * scaleZ;
					PointF ptTop = xyz.SpacePoint((ix + 0.5 + cx / 2) * sx, (iy + 0.5 + cy / 2) * sy, h);
					ThreeColorTower tower = new ThreeColorTower(ptTop, cx * sx * cosX, cx * sx * sinX, cy * sy * cosY, cy * sy * sinY, h,
					                                            clrTop[iRow], clrFace[iRow], clrSide[iRow]);
					tower.ShowEdges = bShowEdges;
					tower.EdgesColor = clrEdges;
					tower.Draw(grfx);
					if (bShowNumbers)
					{
						string str = values[iRow, iCol].ToString();
						PointF ptNum = xyz.SpacePoint((ix + 0.5) * sx, (iy + 0.5) * sy, h);
						switch (numbersDrawing)
						{
							case SkyscrapersNumbersDrawing.AlongLeftAxis:
								Auxi_Drawing.Text(grfx, str, fntNumbers, -xyz.YAxisAngle_Radian, clrNumbers, ptNum, TextBasis.S);
								break;
							case SkyscrapersNumbersDrawing.AlongRightAxis:
								Auxi_Drawing.Text(grfx, str, fntNumbers, xyz.XAxisAngle_Radian, clrNumbers, ptNum, TextBasis.S);
								break;
							default:
								Auxi_Drawing.Text(grfx, str, fntNumbers, 0, clrNumbers, ptNum, TextBasis.S);
								break;
						}
					}
				}
			}
			// Left texts name the lines along X, at their start on the Y axis; right texts name the lines along Y.
			bool bRowsLeft = order == SkyscrapersDrawing.RowAlongX;
			if (bRowsLeft ? bShowTextsRows : bShowTextsCols)
			{
				string[] strs = bRowsLeft ? textsRows : textsCols;
				double angle = bParallelLeft ? xyz.XAxisAngle_Radian : angleLeft;
				for (int iy = 0; iy < Math.Min(nY, strs.Length); iy++)
					Auxi_Drawing.Text(grfx, strs[iy], bRowsLeft ? fntTextsRows : fntTextsCols, angle, bRowsLeft ? clrTextsRows : clrTextsCols,
					                  xyz.SpacePoint(0, (iy + 0.5) * sy, 0) + szLeft, basisLeft);
			}
			if (bRowsLeft ? bShowTextsCols : bShowTextsRows)
			{
				string[] strs = bRowsLeft ? textsCols : textsRows;
				double angle = bParallelRight ? -xyz.YAxisAngle_Radian : angleRight;
				for (int ix = 0; ix < Math.Min(nX, strs.Length); ix++)
					Auxi_Drawing.Text(grfx, strs[ix], bRowsLeft ? fntTextsCols : fntTextsRows, angle, bRowsLeft ? clrTextsCols : clrTextsRows,
					                  xyz.SpacePoint((ix + 0.5) * sx, 0, 0) + szRight, basisRight);
			}
		}

		/// <summary>One node: the box of the axes; the chart moves with its coordinates.</summary>
		public override void DefineCover()
		{
			float lx = xyz.XLength, ly = xyz.YLength, lz = xyz.ZLength;
			cover = new Cover(new CoverNode(0, new PointF[] {
				xyz.SpacePoint(0, 0, 0), xyz.SpacePoint(lx, 0, 0), xyz.SpacePoint(lx, 0, lz), xyz.SpacePoint(lx, ly, lz),
				xyz.SpacePoint(0, ly, lz), xyz.SpacePoint(0, ly, 0) }, Cursors.SizeAll));
		}

		public override void Move(int dx, int dy)
		{
			xyz.Move(dx, dy);
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			Move(dx, dy);
			return true;
		}
	}
}

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Numeric scale of a plot: a Scale_Numbers tied to the plot area, made without a mover; it
	/// drags by the Mover that IntoMover puts it into.
	/// Its numbers hang on their ticks by a Lining (basis point plus x/y shift plus angle in
	/// degrees); the lining shift is kept as angle and distance to the basis, as in Scale_Numbers.
	/// Its tuning forms are Form_HorScaleParams and Form_Tuning_VerScale.
	/// </summary>
	public class Scale : Scale_Numbers
	{
		private Form_HorScaleParams m_formHor = null;
		private Form_Tuning_VerScale m_formVer = null;

		/// <summary>
		/// coefPos is 0 or 1 for the left/top or right/bottom side of rcRelated; outside 0..1 it is
		/// an offset in pixels from that side.
		/// </summary>
		public Scale(Form frm, double fLT, double fRB, GridOrigin origin, double gridParam, bool adjustLT, bool adjustRB,
		             RectangleF rcRelated, LineDir dir, double coefPos, Side ticksSide, Lining lining)
			: base(frm, null, fLT, fRB, origin, gridParam, adjustLT, adjustRB, rcRelated, dir, coefPos,
			       Auxi_Geometry.Angle(lining.XAnchorToLiningCenter, lining.YAnchorToLiningCenter),
			       Auxi_Geometry.Distance(0, 0, lining.XAnchorToLiningCenter, lining.YAnchorToLiningCenter),
			       lining.Basis, lining.Angle_Radian)
		{
			TicksSide = ticksSide;
		}

		// A Scale with all the parameters of src, tied to rc.
		private static Scale Copy(Form frm, RectangleF rc, Scale_Numbers src)
		{
			Scale res = new Scale(frm, src.ValueLT, src.ValueRB, src.GridOrigin,
			                      (src.GridOrigin == GridOrigin.ByMinLines) ? src.MinGridLines : src.GridStep,
			                      src.AdjustLT, src.AdjustRB, rc, src.LineDirection, src.PositionCoefficient, src.TicksSide,
			                      new Lining(TextBasis.M, 0, 0, 0));
			res.TextsPositioning(src.AngleToTextBasis, src.DistanceToTextBasis, src.TextsBasis);
			res.TextsAngle = src.TextsAngle;
			res.CopyPhysParams(src);
			res.CopyLineParams(src);
			res.CopyNumParams(src);
			res.CopyComments(src);
			res.ParentID = src.ParentID;
			res.Visible = src.Visible;
			res.Movable = src.Movable;
			res.ImmutableParams = src.ImmutableParams;
			return res;
		}

		public Scale Copy(Form frm)
		{
			return Copy(frm, RelatedRect, this);
		}

		/// <summary>A copy of src tied to rc; read RelatedRect of the result for the rectangle in use.</summary>
		public static Scale Copy(Form frm, RectangleF rc, Scale src)
		{
			return Copy(frm, rc, (Scale_Numbers)src);
		}

		public static Scale FromRegistry(Form frm, RegistryKey regkey, string strAdd)
		{
			Scale_Numbers src = Scale_Numbers.FromRegistry(frm, new Mover(frm), regkey, strAdd);	// the mover only passes the check; the copy has none
			return (src == null) ? null : Copy(frm, src.RelatedRect, src);
		}

		public static Scale FromFile(Form frm, BinaryReader br, bool bRestoreID)
		{
			Scale_Numbers src = Scale_Numbers.FromFile(frm, new Mover(frm), br);
			if (src == null)
			{
				return null;
			}
			Scale res = Copy(frm, src.RelatedRect, src);
			if (bRestoreID)
			{
				res.ID = src.ID;
			}
			return res;
		}

		public new void IntoMover(Mover mvr, int iPos)
		{
			Supervisor = mvr;
			base.IntoMover(mvr, iPos);
		}

		/// <summary>The title of a scale is its first comment, on one line; null without comments.</summary>
		public string Title
		{
			get { return (Comments.Count > 0) ? Comments[0].Text.Replace("\r\n", " ").Trim() : null; }
		}

		public bool Inside(PointF pt)
		{
			return Frame.Contains(pt);
		}

		public void Freese()
		{
			foreach (CommentToRect cmnt in Comments)
			{
				cmnt.Movable = false;
			}
			Movable = false;
		}

		public void Defreese()
		{
			foreach (CommentToRect cmnt in Comments)
			{
				cmnt.Movable = true;
			}
			Movable = true;
		}

		public int TicksLen
		{
			get { return TicksLength; }
			set { TicksLength = value; }
		}

		public Color NumbersColor
		{
			get { return TextsColor; }
			set { TextsColor = value; }
		}

		/// <summary>Angle of the numbers in degrees.</summary>
		public int NumbersAngle
		{
			get { return Convert.ToInt32(Auxi_Convert.RadianToDegree(TextsAngle)); }
		}

		public double NumbersAngle_Radian
		{
			get { return TextsAngle; }
			set { TextsAngle = value; }
		}

		/// <summary>Lining point of the numbers.</summary>
		public TextBasis RotationCenter
		{
			get { return TextsBasis; }
		}

		/// <summary>Shift along x from a tick's anchor to the lining point.</summary>
		public float RotCenterXshift
		{
			get { return Convert.ToSingle(DistanceToTextBasis * Math.Cos(AngleToTextBasis)); }
			set { SetRotationCenter(TextsBasis, value, RotCenterYshift); }
		}

		/// <summary>Shift along y (down) from a tick's anchor to the lining point.</summary>
		public float RotCenterYshift
		{
			get { return Convert.ToSingle(-DistanceToTextBasis * Math.Sin(AngleToTextBasis)); }
			set { SetRotationCenter(TextsBasis, RotCenterXshift, value); }
		}

		public void SetRotationCenter(TextBasis basis, float cxShift, float cyShift)
		{
			TextsPositioning(Auxi_Geometry.Angle(cxShift, cyShift), Auxi_Geometry.Distance(0, 0, cxShift, cyShift), basis);
		}

		public new Form_HorScaleParams HorParamsForm
		{
			get { return m_formHor; }
			set { m_formHor = value; }
		}

		public new Form_Tuning_VerScale VerParamsForm
		{
			get { return m_formVer; }
			set { m_formVer = value; }
		}

		public new void CloseTuningForm()
		{
			base.CloseTuningForm();
			if (m_formHor != null)
			{
				m_formHor.Close();
			}
			if (m_formVer != null)
			{
				m_formVer.Close();
			}
		}
	}
}

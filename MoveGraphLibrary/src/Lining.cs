using System;
using System.Drawing;
using System.IO;

namespace MoveGraphLibrary
{
	/// <summary>
	/// How a scale's text hangs on its anchor: the text's basis point is shifted from the anchor
	/// by (XAnchorToLiningCenter, YAnchorToLiningCenter), and the text is turned by Angle around it.
	/// </summary>
	public class Lining
	{
		private TextBasis m_basis;
		private float m_cx;
		private float m_cy;
		private int m_angle; // degrees

		public Lining(TextBasis basis, float cxShift, float cyShift, int angleDeg)
		{
			m_basis = basis;
			m_cx = cxShift;
			m_cy = cyShift;
			m_angle = angleDeg;
		}

		public static Lining Copy(Lining src)
		{
			return new Lining(src.m_basis, src.m_cx, src.m_cy, src.m_angle);
		}

		public TextBasis Basis
		{
			get { return m_basis; }
			set { m_basis = value; }
		}

		public float XAnchorToLiningCenter
		{
			get { return m_cx; }
			set { m_cx = value; }
		}

		public float YAnchorToLiningCenter
		{
			get { return m_cy; }
			set { m_cy = value; }
		}

		/// <summary>Shift from the anchor to the basis point.</summary>
		public SizeF Size
		{
			get { return new SizeF(m_cx, m_cy); }
		}

		/// <summary>Angle of the text in degrees.</summary>
		public int Angle
		{
			get { return m_angle; }
			set { m_angle = value; }
		}

		public double Angle_Radian
		{
			get { return Auxi_Convert.DegreeToRadian(m_angle); }
			set { m_angle = Convert.ToInt32(Auxi_Convert.RadianToDegree(value)); }
		}

		public void IntoFile(BinaryWriter bw)
		{
			bw.Write((int)m_basis);
			bw.Write(m_cx);
			bw.Write(m_cy);
			bw.Write(m_angle);
		}

		/// <summary>Reads into this object what IntoFile wrote.</summary>
		public void FromFile(BinaryReader br)
		{
			m_basis = (TextBasis)br.ReadInt32();
			m_cx = br.ReadSingle();
			m_cy = br.ReadSingle();
			m_angle = br.ReadInt32();
		}
	}
}

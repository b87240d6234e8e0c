using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Looks of a Group_ArbitraryElements: title font, colour and place along the top
	/// (TitleAlignmentCoef 0..1), frame spaces (left, top, right, bottom), one back colour with its
	/// transparency, and a frame pen that can be hidden. BackAsAround only marks that the back
	/// colour was taken from the surroundings; the group copies that colour in.
	/// </summary>
	public class GroupParameters
	{
		private const int m_version = 820;

		private Font m_fntTitle;
		private Color m_clrTitle = SystemColors.Highlight;
		private double m_coefTitle = 0.5;
		private float[] m_spaces = GroupGeneralParams.DefaultFrameSpaces;
		private bool m_bBackAsAround = true;
		private SolidBrush m_brBack;
		private bool m_bShowFrame = true;
		private Pen m_penFrame = new Pen(Color.DarkGray);

		public GroupParameters(Form frm) : this(frm, frm.Font)
		{
		}

		public GroupParameters(Form frm, Font fntTitle) : this(fntTitle, frm.BackColor)
		{
		}

		public GroupParameters(Form frm, float[] spaces, Font fntTitle) : this(frm, fntTitle)
		{
			FrameSpaces = spaces;
		}

		private GroupParameters(Font fntTitle, Color clrBack)
		{
			m_fntTitle = fntTitle;
			m_brBack = new SolidBrush(clrBack);
		}

		public Font TitleFont
		{
			get { return m_fntTitle; }
			set { if (value != null) m_fntTitle = value; }
		}

		public Color TitleColor
		{
			get { return m_clrTitle; }
			set { m_clrTitle = value; }
		}

		/// <summary>0 puts the title at the left end of the top, 1 at the right end.</summary>
		public double TitleAlignmentCoef
		{
			get { return m_coefTitle; }
			set { m_coefTitle = Math.Min(Math.Max(0, value), 1); }
		}

		public float[] FrameSpaces
		{
			get { return m_spaces; }
			set
			{
				if (value != null && value.Length == 4)
					m_spaces = (float[])value.Clone();
			}
		}

		public bool BackAsAround
		{
			get { return m_bBackAsAround; }
			set { m_bBackAsAround = value; }
		}

		public Color BackColor
		{
			get { return m_brBack.Color; }
			set { m_brBack.Color = value; }
		}

		/// <summary>1 - alpha / 255 of the back colour.</summary>
		public double Transparency
		{
			get { return Auxi_Colours.Transparency(BackColor); }
			set { BackColor = Auxi_Colours.TransparentColor(BackColor, Math.Min(Math.Max(0, value), 1)); }
		}

		public SolidBrush BackBrush { get { return m_brBack; } }

		public bool ShowFrame
		{
			get { return m_bShowFrame; }
			set { m_bShowFrame = value; }
		}

		/// <summary>Callers change its width and dash style directly.</summary>
		public Pen FramePen { get { return m_penFrame; } }

		public Color FrameColor
		{
			get { return m_penFrame.Color; }
			set { m_penFrame.Color = value; }
		}

		/// <summary>
		/// 25 strings: version, title font (3), title colour (4), alignment, spaces (4),
		/// BackAsAround, back colour (4), ShowFrame, frame pen (A, R, G, B, width, style).
		/// </summary>
		public void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				Color clrBack = BackColor, clrFrame = m_penFrame.Color;
				regkey.SetValue(name, new string[] {
					m_version.ToString(),
					m_fntTitle.Name, m_fntTitle.SizeInPoints.ToString(), ((int)m_fntTitle.Style).ToString(),
					m_clrTitle.A.ToString(), m_clrTitle.R.ToString(), m_clrTitle.G.ToString(), m_clrTitle.B.ToString(),
					m_coefTitle.ToString(),
					m_spaces[0].ToString(), m_spaces[1].ToString(), m_spaces[2].ToString(), m_spaces[3].ToString(),
					m_bBackAsAround.ToString(),
					clrBack.A.ToString(), clrBack.R.ToString(), clrBack.G.ToString(), clrBack.B.ToString(),
					m_bShowFrame.ToString(),
					clrFrame.A.ToString(), clrFrame.R.ToString(), clrFrame.G.ToString(), clrFrame.B.ToString(),
					m_penFrame.Width.ToString(), ((int)m_penFrame.DashStyle).ToString() },
					RegistryValueKind.MultiString);
			}
			catch
			{
			}
		}

		/// <summary>Null when the value is missing, of another version or unreadable.</summary>
		public static GroupParameters FromRegistry(RegistryKey regkey, string name)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue(name);
				if (strs == null || strs.Length != 25 || Convert.ToInt32(strs[0]) != m_version)
					return null;
				Font fnt = Auxi_Convert.ToFont(strs, 1);
				Pen pen = Auxi_Convert.ToPen(strs, 19);
				if (fnt == null || pen == null)
					return null;
				GroupParameters prms = new GroupParameters(fnt, Auxi_Convert.ToColor(strs, 14));
				prms.m_clrTitle = Auxi_Convert.ToColor(strs, 4);
				prms.TitleAlignmentCoef = Convert.ToDouble(strs[8]);
				prms.m_spaces = new float[] { Convert.ToSingle(strs[9]), Convert.ToSingle(strs[10]),
											  Convert.ToSingle(strs[11]), Convert.ToSingle(strs[12]) };
				prms.m_bBackAsAround = Convert.ToBoolean(strs[13]);
				prms.m_bShowFrame = Convert.ToBoolean(strs[18]);
				prms.m_penFrame = pen;
				return prms;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>The read order in FromFile must follow this write order.</summary>
		public void IntoFile(BinaryWriter bw)
		{
			try
			{
				bw.Write(m_version);
				Auxi_IO.Write_Font(bw, m_fntTitle);
				Auxi_IO.Write_Color(bw, m_clrTitle);
				bw.Write(m_coefTitle);
				for (int i = 0; i < 4; i++)
					bw.Write(m_spaces[i]);
				bw.Write(m_bBackAsAround);
				Auxi_IO.Write_Color(bw, BackColor);
				bw.Write(m_bShowFrame);
				Auxi_IO.Write_Pen(bw, m_penFrame);
			}
			catch
			{
			}
		}

		public static GroupParameters FromFile(BinaryReader br)
		{
			try
			{
				if (br.ReadInt32() != m_version)
					return null;
				Font fnt = Auxi_IO.Read_Font(br);
				Color clrTitle = Auxi_IO.Read_Color(br);
				double coef = br.ReadDouble();
				float[] spaces = new float[] { br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle() };
				bool bAround = br.ReadBoolean();
				GroupParameters prms = new GroupParameters(fnt, Auxi_IO.Read_Color(br));
				prms.m_clrTitle = clrTitle;
				prms.TitleAlignmentCoef = coef;
				prms.m_spaces = spaces;
				prms.m_bBackAsAround = bAround;
				prms.m_bShowFrame = br.ReadBoolean();
				prms.m_penFrame = Auxi_IO.Read_Pen(br);
				return prms;
			}
			catch
			{
				return null;
			}
		}
	}
}

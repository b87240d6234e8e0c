using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Looks of a framed group: title font and colour, background, frame pen and the spaces between
	/// the frame and the elements (left, top, right, bottom). One object is shared by a group and
	/// changed through it, so this is a class. The form gives the colour used when the background
	/// is taken from around the group.
	/// </summary>
	public class GroupGeneralParams
	{
		private Form m_form;
		private Font m_fntTitle;
		private Color m_clrTitle = SystemColors.Highlight;
		private bool m_bBackAsAround = true;
		private SolidBrush m_brBackCustomized = new SolidBrush(Color.White);
		private SolidBrush m_brBackAround = new SolidBrush(SystemColors.Control);
		private Pen m_penFrame = new Pen(Color.DarkGray);
		private Pen m_penBoundary = new Pen(SystemColors.Control);
		private float[] m_spaces = DefaultFrameSpaces;

		private const int m_version = 820;

		public GroupGeneralParams(Form frm)
		{
			m_form = frm;
			m_fntTitle = frm.Font;
		}

		public GroupGeneralParams(Form frm, Font fntTitle) : this(frm)
		{
			m_fntTitle = fntTitle;
		}

		public GroupGeneralParams(Form frm, Font fntTitle, Color clrTitle) : this(frm, fntTitle)
		{
			m_clrTitle = clrTitle;
		}

		public GroupGeneralParams(Form frm, float[] frameSpaces, Font fntTitle) : this(frm, fntTitle)
		{
			FrameSpaces = frameSpaces;
		}

		/// <summary>
		/// Left, top, right and bottom spaces; each call returns a new array, so callers may
		/// assign it into a group and change it there.
		/// </summary>
		public static float[] DefaultFrameSpaces { get { return new float[] { 12, 8, 12, 12 }; } }
		public static float[] MinimumFrameSpaces { get { return new float[] { 2, 2, 2, 2 }; } }
		public static float[] MaximumFrameSpaces { get { return new float[] { 60, 60, 60, 60 }; } }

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

		/// <summary>
		/// True: the group is painted with the colour of its form (BackBrush_AsAround);
		/// false: with BackBrush_Customized.
		/// </summary>
		public bool BackAsAround
		{
			get { return m_bBackAsAround; }
			set { m_bBackAsAround = value; }
		}

		public Color BackColor_Customized
		{
			get { return m_brBackCustomized.Color; }
			set { m_brBackCustomized.Color = value; }
		}

		public SolidBrush BackBrush_Customized
		{
			get { return m_brBackCustomized; }
			set { if (value != null) m_brBackCustomized = value; }
		}

		/// <summary>Brush of the form's current back colour.</summary>
		public SolidBrush BackBrush_AsAround
		{
			get
			{
				m_brBackAround.Color = m_form.BackColor;
				return m_brBackAround;
			}
		}

		/// <summary>
		/// Frame colour, width and style are kept in this pen; the three properties below read and
		/// write through it.
		/// </summary>
		public Pen FramePen
		{
			get { return m_penFrame; }
			set { if (value != null) m_penFrame = value; }
		}

		public Color FrameColor
		{
			get { return m_penFrame.Color; }
			set { m_penFrame.Color = value; }
		}

		public float FrameLineWidth
		{
			get { return m_penFrame.Width; }
			set { m_penFrame.Width = value; }
		}

		public DashStyle FrameStyle
		{
			get { return m_penFrame.DashStyle; }
			set { m_penFrame.DashStyle = value; }
		}

		/// <summary>
		/// Pen of the background in use, as wide as the frame: it paints the stretch of the frame's
		/// top that lies under the title, so the title opens into the group.
		/// </summary>
		public Pen BoundaryPen
		{
			get
			{
				m_penBoundary.Color = m_bBackAsAround ? m_form.BackColor : BackColor_Customized;
				m_penBoundary.Width = m_penFrame.Width;
				return m_penBoundary;
			}
		}

		/// <summary>Four spaces: left, top, right, bottom; each is kept inside the minimum and maximum.</summary>
		public float[] FrameSpaces
		{
			get { return m_spaces; }
			set
			{
				if (value != null && value.Length == 4)
				{
					float[] min = MinimumFrameSpaces, max = MaximumFrameSpaces;
					m_spaces = new float[4];
					for (int i = 0; i < 4; i++)
						m_spaces[i] = Math.Min(Math.Max(min[i], value[i]), max[i]);
				}
			}
		}

		public GroupGeneralParams Copy()
		{
			GroupGeneralParams prms = new GroupGeneralParams(m_form, m_fntTitle, m_clrTitle);
			prms.m_bBackAsAround = m_bBackAsAround;
			prms.m_brBackCustomized = new SolidBrush(BackColor_Customized);
			prms.m_penFrame = (Pen)m_penFrame.Clone();
			prms.m_spaces = (float[])m_spaces.Clone();
			return prms;
		}

		/// <summary>
		/// 23 strings: version, title font (3), title colour (4), BackAsAround, customized back
		/// colour (4), frame pen (A, R, G, B, width, style), spaces (4).
		/// </summary>
		public void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				Color clrBack = BackColor_Customized;
				Color clrFrame = m_penFrame.Color;
				regkey.SetValue(name, new string[] {
					m_version.ToString(),
					m_fntTitle.Name, m_fntTitle.SizeInPoints.ToString(), ((int)m_fntTitle.Style).ToString(),
					m_clrTitle.A.ToString(), m_clrTitle.R.ToString(), m_clrTitle.G.ToString(), m_clrTitle.B.ToString(),
					m_bBackAsAround.ToString(),
					clrBack.A.ToString(), clrBack.R.ToString(), clrBack.G.ToString(), clrBack.B.ToString(),
					clrFrame.A.ToString(), clrFrame.R.ToString(), clrFrame.G.ToString(), clrFrame.B.ToString(),
					m_penFrame.Width.ToString(), ((int)m_penFrame.DashStyle).ToString(),
					m_spaces[0].ToString(), m_spaces[1].ToString(), m_spaces[2].ToString(), m_spaces[3].ToString() },
					RegistryValueKind.MultiString);
			}
			catch
			{
			}
		}

		/// <summary>Null when the value is missing, of another version or unreadable.</summary>
		public static GroupGeneralParams FromRegistry(Form frm, RegistryKey regkey, string name)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue(name);
				if (frm == null || strs == null || strs.Length != 23 || Convert.ToInt32(strs[0]) != m_version)
					return null;
				Font fnt = Auxi_Convert.ToFont(strs, 1);
				Pen pen = Auxi_Convert.ToPen(strs, 13);
				if (fnt == null || pen == null)
					return null;
				GroupGeneralParams prms = new GroupGeneralParams(frm, fnt, Auxi_Convert.ToColor(strs, 4));
				prms.m_bBackAsAround = Convert.ToBoolean(strs[8]);
				prms.BackColor_Customized = Auxi_Convert.ToColor(strs, 9);
				prms.m_penFrame = pen;
				prms.FrameSpaces = new float[] { Convert.ToSingle(strs[19]), Convert.ToSingle(strs[20]),
												 Convert.ToSingle(strs[21]), Convert.ToSingle(strs[22]) };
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
				bw.Write(m_bBackAsAround);
				Auxi_IO.Write_Color(bw, BackColor_Customized);
				Auxi_IO.Write_Pen(bw, m_penFrame);
				for (int i = 0; i < 4; i++)
					bw.Write(m_spaces[i]);
			}
			catch
			{
			}
		}

		public static GroupGeneralParams FromFile(Form frm, BinaryReader br)
		{
			try
			{
				if (frm == null || br.ReadInt32() != m_version)
					return null;
				GroupGeneralParams prms = new GroupGeneralParams(frm, Auxi_IO.Read_Font(br), Auxi_IO.Read_Color(br));
				prms.m_bBackAsAround = br.ReadBoolean();
				prms.BackColor_Customized = Auxi_IO.Read_Color(br);
				prms.m_penFrame = Auxi_IO.Read_Pen(br);
				prms.FrameSpaces = new float[] { br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle() };
				return prms;
			}
			catch
			{
				return null;
			}
		}
	}
}

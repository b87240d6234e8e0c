using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Looks of an ArbitraryGroup or ElasticGroup: title font and colour, background, frame and the
	/// spaces between the frame and the elements (left, top, right, bottom, in whole pixels). A
	/// group holds and changes the object itself, so this is a class; edit a Copy to keep the
	/// group untouched. The form gives the colour used when the background is taken from around.
	/// </summary>
	public class GroupVisibleParameters
	{
		private Form m_form;
		private bool m_bShowFrame;
		private Font m_fntTitle;
		private Color m_clrTitle = SystemColors.Highlight;
		private bool m_bBackAsAround = true;
		private Color m_clrBack = Color.White;
		private Color m_clrFrame = Color.DarkGray;
		private int[] m_spaces = ElasticGroup.DefaultFrameSpaces();

		private const int m_version = 700;

		public GroupVisibleParameters(Form frm, bool bShowFrame)
		{
			m_form = frm;
			m_bShowFrame = bShowFrame;
			m_fntTitle = frm.Font;
		}

		public bool ShowFrame { get { return m_bShowFrame; } set { m_bShowFrame = value; } }
		public Font TitleFont { get { return m_fntTitle; } set { if (value != null) m_fntTitle = value; } }
		public Color TitleColor { get { return m_clrTitle; } set { m_clrTitle = value; } }
		public bool BackAsAround { get { return m_bBackAsAround; } set { m_bBackAsAround = value; } }
		/// <summary>Colour of the back while it is not taken from around.</summary>
		public Color BackColor { get { return m_clrBack; } set { m_clrBack = value; } }
		/// <summary>The colour that is painted: the form's one while BackAsAround.</summary>
		public Color BackColorInUse { get { return m_bBackAsAround ? m_form.BackColor : m_clrBack; } }
		public Color FrameColor { get { return m_clrFrame; } set { m_clrFrame = value; } }

		/// <summary>Left, top, right and bottom; a copy is stored and given back.</summary>
		public int[] FrameSpaces
		{
			get { return (int[])m_spaces.Clone(); }
			set { if (value != null && value.Length == 4) m_spaces = (int[])value.Clone(); }
		}

		public GroupVisibleParameters Copy()
		{
			GroupVisibleParameters gvp = (GroupVisibleParameters)MemberwiseClone();
			gvp.m_spaces = (int[])m_spaces.Clone();
			return gvp;
		}

		/// <summary>
		/// 22 strings: version, show frame, title font (3), title colour (4), BackAsAround,
		/// back colour (4), frame colour (4), spaces (4).
		/// </summary>
		public void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				regkey.SetValue(name, new string[] {
					m_version.ToString(), m_bShowFrame.ToString(),
					m_fntTitle.Name, m_fntTitle.SizeInPoints.ToString(), ((int)m_fntTitle.Style).ToString(),
					m_clrTitle.A.ToString(), m_clrTitle.R.ToString(), m_clrTitle.G.ToString(), m_clrTitle.B.ToString(),
					m_bBackAsAround.ToString(),
					m_clrBack.A.ToString(), m_clrBack.R.ToString(), m_clrBack.G.ToString(), m_clrBack.B.ToString(),
					m_clrFrame.A.ToString(), m_clrFrame.R.ToString(), m_clrFrame.G.ToString(), m_clrFrame.B.ToString(),
					m_spaces[0].ToString(), m_spaces[1].ToString(), m_spaces[2].ToString(), m_spaces[3].ToString() },
					RegistryValueKind.MultiString);
			}
			catch
			{
			}
		}

		/// <summary>Null when the value is missing, of another version or unreadable.</summary>
		public static GroupVisibleParameters FromRegistry(Form frm, RegistryKey regkey, string name)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue(name);
				if (frm == null || strs == null || strs.Length != 22 || Convert.ToInt32(strs[0]) != m_version)
					return null;
				GroupVisibleParameters gvp = new GroupVisibleParameters(frm, Convert.ToBoolean(strs[1]));
				gvp.TitleFont = Auxi_Convert.ToFont(strs, 2);
				gvp.m_clrTitle = Auxi_Convert.ToColor(strs, 5);
				gvp.m_bBackAsAround = Convert.ToBoolean(strs[9]);
				gvp.m_clrBack = Auxi_Convert.ToColor(strs, 10);
				gvp.m_clrFrame = Auxi_Convert.ToColor(strs, 14);
				gvp.m_spaces = new int[] { Convert.ToInt32(strs[18]), Convert.ToInt32(strs[19]),
										   Convert.ToInt32(strs[20]), Convert.ToInt32(strs[21]) };
				return gvp;
			}
			catch
			{
				return null;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Group_ElasticFrame around a list of ElasticGroupElement (controls, commented controls,
	/// dominant controls or inner ElasticGroups). The elements are measured, drawn and moved by
	/// the group itself, so no delegates are passed; the frame follows the visible elements on
	/// Update, which the Mover runs for every ElasticGroup it holds (CheckElasticFrames).
	/// </summary>
	public class ElasticGroup : Group_ElasticFrame
	{
		private List<ElasticGroupElement> m_elements;
		private bool bShowFrame = true;

		/// <summary>
		/// No mover is given to an ElasticGroup. The base uses its mover only to stop tracing while
		/// it puts the cursor back, so a mover of its own serves for that.
		/// </summary>
		private ElasticGroup(Form frm, List<ElasticGroupElement> elems, int[] spaces, string title, Font fntTitle)
			: this(frm, elems, Params(frm, spaces, fntTitle), title)
		{
		}

		private ElasticGroup(Form frm, List<ElasticGroupElement> elems, GroupGeneralParams prms, string title)
			: base(frm, new Mover(frm), PointF.Empty, prms, title,
				   () => ElementsArea(elems),
				   grfx => { foreach (ElasticGroupElement elem in elems) if (elem.Visible && elem.VisibleAsMember) elem.Draw(grfx); },
				   (dx, dy) => { foreach (ElasticGroupElement elem in elems) elem.Move(dx, dy); },
				   null)
		{
			m_elements = elems;
			foreach (ElasticGroupElement elem in m_elements)
				elem.ParentID = ID;
		}

		public ElasticGroup(Form frm, ElasticGroupElement[] elems, string title, Font fntTitle)
			: this(frm, new List<ElasticGroupElement>(elems), DefaultFrameSpaces(), title, fntTitle)
		{
		}

		public ElasticGroup(Form frm, ElasticGroupElement[] elems, string title)
			: this(frm, elems, title, null)
		{
		}

		public ElasticGroup(Form frm, ElasticGroupElement[] elems)
			: this(frm, elems, DefaultFrameSpaces(), null)
		{
		}

		public ElasticGroup(Form frm, CommentedControl[] ccs, int[] spaces, string title)
			: this(frm, Array.ConvertAll(ccs, cc => new ElasticGroupElement(cc)), spaces, title)
		{
		}

		public ElasticGroup(Form frm, CommentedControlLTP[] ccs, string title)
			: this(frm, Array.ConvertAll(ccs, cc => new ElasticGroupElement(cc)), title)
		{
		}

		public ElasticGroup(Form frm, Control[] ctrls, int[] spaces, string title)
			: this(frm, Array.ConvertAll(ctrls, ctrl => new ElasticGroupElement(ctrl)), spaces, title)
		{
		}

		/// <summary>The single space goes to all four sides.</summary>
		public ElasticGroup(Form frm, Control[] ctrls, int space, string title)
			: this(frm, ctrls, new int[] { space, space, space, space }, title)
		{
		}

		public ElasticGroup(Form frm, Control[] ctrls, string title)
			: this(frm, ctrls, DefaultFrameSpaces(), title)
		{
		}

		public ElasticGroup(Form frm, Control[] ctrls)
			: this(frm, ctrls, DefaultFrameSpaces(), null)
		{
		}

		private ElasticGroup(Form frm, ElasticGroupElement[] elems, int[] spaces, string title)
			: this(frm, new List<ElasticGroupElement>(elems), spaces, title, null)
		{
		}

		private const string nameMain = "ElasticGroup_";
		private const int m_version = 700;

		private static GroupGeneralParams Params(Form frm, int[] spaces, Font fntTitle)
		{
			return new GroupGeneralParams(frm, Array.ConvertAll(spaces, sp => (float)sp), fntTitle ?? frm.Font);
		}

		/// <summary>Union of the visible elements; of all of them while none is visible.</summary>
		private static RectangleF ElementsArea(List<ElasticGroupElement> elems)
		{
			RectangleF rc = RectangleF.Empty;
			foreach (ElasticGroupElement elem in elems)
				if (elem.Visible && elem.VisibleAsMember)
					rc = rc.IsEmpty ? elem.Bounds : RectangleF.Union(rc, elem.Bounds);
			if (rc.IsEmpty)
				foreach (ElasticGroupElement elem in elems)
					rc = rc.IsEmpty ? elem.Bounds : RectangleF.Union(rc, elem.Bounds);
			return rc;
		}

		/// <summary>Left, top, right and bottom spaces when none are given; a new array on each call.</summary>
		public static int[] DefaultFrameSpaces()
		{
			return new int[] { 10, 6, 10, 10 };
		}

		public List<ElasticGroupElement> Elements { get { return m_elements; } }

		/// <summary>Controls of all elements in their order (inner groups give theirs in place).</summary>
		public List<Control> Controls
		{
			get
			{
				List<Control> ctrls = new List<Control>();
				foreach (ElasticGroupElement elem in m_elements)
					ctrls.AddRange(elem.Controls);
				return ctrls;
			}
		}

		public int ControlsNumber
		{
			get
			{
				int nSum = 0;
				foreach (ElasticGroupElement elem in m_elements)
					nSum += elem.ControlsNumber;
				return nSum;
			}
		}

		public int ElementsInvisibleNumber
		{
			get { return m_elements.FindAll(elem => !elem.Visible || !elem.VisibleAsMember).Count; }
		}

		public bool AllVisibleInside
		{
			get { return m_elements.TrueForAll(elem => elem.AllVisibleInside); }
		}

		public void VisibleAll()
		{
			foreach (ElasticGroupElement elem in m_elements)
				elem.VisibleAll();
			Update();
		}

		/// <summary>Fixes (true) or frees the elements; the group itself keeps its own state.</summary>
		public bool ElementsTransparencyForMover
		{
			set
			{
				foreach (ElasticGroupElement elem in m_elements)
					elem.TransparentForMover = value;
			}
		}

		public bool TransparentForMover_Entirely
		{
			set
			{
				TransparentForMover = value;
				foreach (ElasticGroupElement elem in m_elements)
					elem.TransparentForMover_Entirely = value;
			}
		}

		/// <summary>Only the group (its frame) becomes movable or not; the elements keep their own state.</summary>
		public bool MovableWithoutSpreadInside
		{
			set { Movable = value; }
		}

		/// <summary>Without the frame neither the back nor the title is painted, only the elements.</summary>
		public bool ShowFrame
		{
			set { bShowFrame = value; }
		}

		/// <summary>Font of the elements; the title keeps TitleFont.</summary>
		public Font Font
		{
			set
			{
				foreach (ElasticGroupElement elem in m_elements)
					elem.Font = value;
				Update();
			}
		}

		public Color CommentsColor
		{
			set
			{
				foreach (ElasticGroupElement elem in m_elements)
					elem.CommentsColor = value;
			}
		}

		/// <summary>The group is painted with this colour instead of the form's.</summary>
		public Color BackColor
		{
			set
			{
				BackColor_Customized = value;
				BackAsAround = false;
			}
		}

		/// <summary>Inner groups are fitted first, then this frame around them.</summary>
		public new void Update()
		{
			foreach (ElasticGroupElement elem in m_elements)
				elem.Update();
			base.Update();
		}

		public new void Draw(Graphics grfx)
		{
			if (bShowFrame)
				base.Draw(grfx);
			else if (Visible && VisibleAsMember)
				foreach (ElasticGroupElement elem in m_elements)
					if (elem.Visible && elem.VisibleAsMember)
						elem.Draw(grfx);
		}

		/// <summary>The group goes to iPos and its elements ahead of it, so they are caught first.</summary>
		public new void IntoMover(Mover mv, int iPos)
		{
			if (iPos < 0 || mv.Count < iPos || !Visible)
				return;
			mv.Insert(iPos, this);
			foreach (ElasticGroupElement elem in m_elements)
				elem.IntoMover(mv, iPos);
		}

		public void CloseInnerTuningForms()
		{
			foreach (ElasticGroupElement elem in m_elements)
				elem.CloseAllTuningForms();
		}

		/// <summary>The tuning form of Group_ElasticFrame serves, owned by owner.</summary>
		public void ParametersDialog(Form owner, EventHandler onChanged, Point ptScreen)
		{
			Modify(onChanged, ptScreen);
			TuningForm.Owner = owner;
		}

		/// <summary>
		/// The fourth argument is false in every caller.
		/// </summary>
		public void ParametersDialog(Form owner, EventHandler onChanged, Point ptScreen, bool bFlag)
		{
			ParametersDialog(owner, onChanged, ptScreen);
		}

		/// <summary>A new object with the group's looks (spaces rounded to whole pixels).</summary>
		public GroupVisibleParameters GroupVisibleParameters
		{
			get
			{
				GroupVisibleParameters gvp = new GroupVisibleParameters(ParentForm, bShowFrame);
				gvp.TitleFont = TitleFont;
				gvp.TitleColor = TitleColor;
				gvp.BackAsAround = BackAsAround;
				gvp.BackColor = BackColor_Customized;
				gvp.FrameColor = FrameColor;
				gvp.FrameSpaces = Array.ConvertAll(FrameSpaces, sp => Convert.ToInt32(sp));
				return gvp;
			}
		}

		/// <summary>
		/// The group takes the looks of another group ("use as sample"). ShowFrame is not taken:
		/// without the frame an ElasticGroup loses its back and title too.
		/// </summary>
		public void VisibleParametersAdjustment(GroupVisibleParameters visparams)
		{
			TitleColor = visparams.TitleColor;
			BackAsAround = visparams.BackAsAround;
			BackColor_Customized = visparams.BackColor;
			FrameColor = visparams.FrameColor;
			TitleFont = visparams.TitleFont;
			FrameSpaces = Array.ConvertAll(visparams.FrameSpaces, sp => (float)sp);
		}

		/// <summary>
		/// The group record (version, title, show frame, three flags, number of elements, then for
		/// each element its kind, number of controls, Visible and TransparentForMover), the looks
		/// under name + "_params", and each element under name + "_elem_" + i (a dominant control
		/// part by part, with "_" + j added; an inner group by its own IntoRegistry).
		/// </summary>
		public new void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				string nm = nameMain + name;
				List<string> strs = new List<string> { m_version.ToString(), Title, bShowFrame.ToString(),
					Movable.ToString(), Visible.ToString(), TransparentForMover.ToString(), m_elements.Count.ToString() };
				for (int i = 0; i < m_elements.Count; i++)
				{
					ElasticGroupElement elem = m_elements[i];
					strs.AddRange(new string[] { ((int)elem.ElementType).ToString(), elem.ControlsNumber.ToString(),
												 elem.Visible.ToString(), elem.TransparentForMover.ToString() });
					string nmElem = nm + "_elem_" + i.ToString();
					switch (elem.ElementType)
					{
						case ElementType_ElasticGroup.SolitaryControl:
							elem.SolitaryControl.IntoRegistry(regkey, nmElem);
							break;
						case ElementType_ElasticGroup.CommentedControl:
							elem.CommentedControl.IntoRegistry(regkey, nmElem);
							break;
						case ElementType_ElasticGroup.CommentedControlLTP:
							elem.CommentedControlLTP.IntoRegistry(regkey, nmElem);
							break;
						case ElementType_ElasticGroup.DominantControl:
							elem.DominantControl.IntoRegistry(regkey, nmElem + "_0");
							for (int j = 0; j < elem.DominantControl.Subordinates.Count; j++)
								((SolitaryControl)elem.DominantControl.Subordinates[j]).IntoRegistry(regkey, nmElem + "_" + (j + 1).ToString());
							break;
						case ElementType_ElasticGroup.Group:
							elem.Group.IntoRegistry(regkey, name + "_elem_" + i.ToString());
							break;
					}
				}
				regkey.SetValue(nm, strs.ToArray(), RegistryValueKind.MultiString);
				GeneralParameters.IntoRegistry(regkey, nm + "_params");
			}
			catch
			{
			}
		}

		/// <summary>
		/// Rebuilds the group saved by IntoRegistry on the controls of all its elements, given in the
		/// order of Controls. Null when anything is missing or unreadable, and for a group with
		/// CommentedControl elements, which cannot be read back.
		/// </summary>
		public static ElasticGroup FromRegistry(Form frm, RegistryKey regkey, string name, Control[] ctrls)
		{
			try
			{
				string nm = nameMain + name;
				string[] strs = (string[])regkey.GetValue(nm);
				if (frm == null || ctrls == null || strs == null || strs.Length < 7 || Convert.ToInt32(strs[0]) != m_version)
					return null;
				int nElems = Convert.ToInt32(strs[6]);
				if (strs.Length != 7 + 4 * nElems)
					return null;
				GroupGeneralParams prms = GroupGeneralParams.FromRegistry(frm, regkey, nm + "_params");
				if (prms == null)
					return null;
				List<ElasticGroupElement> elems = new List<ElasticGroupElement>();
				int iCtrl = 0;
				for (int i = 0; i < nElems; i++)
				{
					int k = 7 + 4 * i;
					ElementType_ElasticGroup type = (ElementType_ElasticGroup)Convert.ToInt32(strs[k]);
					int nCtrls = Convert.ToInt32(strs[k + 1]);
					if (iCtrl + nCtrls > ctrls.Length)
						return null;
					Control[] part = new Control[nCtrls];
					Array.Copy(ctrls, iCtrl, part, 0, nCtrls);
					iCtrl += nCtrls;
					string nmElem = nm + "_elem_" + i.ToString();
					ElasticGroupElement elem = null;
					switch (type)
					{
						case ElementType_ElasticGroup.SolitaryControl:
							SolitaryControl sc = SolitaryControl.FromRegistry(regkey, nmElem, part[0]);
							if (sc != null)
								elem = new ElasticGroupElement(sc);
							break;
						case ElementType_ElasticGroup.CommentedControlLTP:
							CommentedControlLTP cc = CommentedControlLTP.FromRegistry(frm, regkey, nmElem, part[0]);
							if (cc != null)
								elem = new ElasticGroupElement(cc);
							break;
						case ElementType_ElasticGroup.DominantControl:
							// Each part puts its saved bounds and font back on its control; the dominant
							// control is then built anew on them.
							for (int j = 0; j < nCtrls; j++)
								if (SolitaryControl.FromRegistry(regkey, nmElem + "_" + j.ToString(), part[j]) == null)
									return null;
							elem = new ElasticGroupElement(new DominantControl(part));
							break;
						case ElementType_ElasticGroup.Group:
							ElasticGroup grpInner = FromRegistry(frm, regkey, name + "_elem_" + i.ToString(), part);
							if (grpInner != null)
								elem = new ElasticGroupElement(grpInner);
							break;
					}
					if (elem == null)
						return null;
					elem.Visible = Convert.ToBoolean(strs[k + 2]);
					elem.TransparentForMover = Convert.ToBoolean(strs[k + 3]);
					elems.Add(elem);
				}
				ElasticGroup grp = new ElasticGroup(frm, elems, prms, strs[1]);
				grp.bShowFrame = Convert.ToBoolean(strs[2]);
				grp.Movable = Convert.ToBoolean(strs[3]);
				grp.Visible = Convert.ToBoolean(strs[4]);
				grp.TransparentForMover = Convert.ToBoolean(strs[5]);
				grp.Update();
				return grp;
			}
			catch
			{
				return null;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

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
			: base(frm, new Mover(frm), PointF.Empty, Params(frm, spaces, fntTitle), title,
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

		/// <summary>The tuning form of Group_ElasticFrame serves; the owner is the group's form.</summary>
		public void ParametersDialog(Form owner, EventHandler onChanged, Point ptScreen)
		{
			Modify(onChanged, ptScreen);
		}
	}
}

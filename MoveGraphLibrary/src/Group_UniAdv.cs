using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Group_Uni with one more delegate: the area that must always stay in view inside the frame
	/// (for example the ordinary controls of the group). Update widens the frame, whenever needed,
	/// so that this area is inside it, which also keeps a resize from hiding it. Tuned by
	/// Form_Tuning_Group_UniAdv.
	/// </summary>
	public class Group_UniAdv : Group_Uni
	{
		private Delegate_Bounds CalcAreaInView;
		private Form_Tuning_Group_UniAdv formTuningAdv = null;

		/// <summary>Space kept between the area in view and the frame.</summary>
		private static float spaceAroundView = 2f;

		public Group_UniAdv(Form frm, Mover mvr, RectangleF rcFrame, string str_title,
							Delegate_Bounds onCalcElemsArea, Delegate_Bounds onCalcAreaInView,
							Delegate_Draw onDrawElems, Delegate_Move onSynchroMoveElems,
							Delegate_Rect onFrameChange, Delegate_IntoMover onIntoMoverGroup)
			: this(frm, mvr, rcFrame, new GroupGeneralParams(frm), str_title, RectangleF.Empty,
				   onCalcElemsArea, onCalcAreaInView, onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup)
		{
		}

		private Group_UniAdv(Form frm, Mover mvr, RectangleF rcFrame, GroupGeneralParams grp_params, string str_title, RectangleF rc_limit,
							 Delegate_Bounds onCalcElemsArea, Delegate_Bounds onCalcAreaInView,
							 Delegate_Draw onDrawElems, Delegate_Move onSynchroMoveElems,
							 Delegate_Rect onFrameChange, Delegate_IntoMover onIntoMoverGroup)
			: base(frm, mvr, rcFrame, grp_params, str_title, rc_limit,
				   onCalcElemsArea, onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup)
		{
			CalcAreaInView = onCalcAreaInView;
		}

		/// <summary>
		/// The frame keeps its place and size unless the area in view sticks out of it; then the
		/// frame is widened just enough, and FrameChanged reports it. Inner groups are updated
		/// before the outer one.
		/// </summary>
		public void Update()
		{
			RectangleF rcView = CalcAreaInView();
			rcView.Inflate(spaceAroundView, spaceAroundView);
			RectangleF rcFrame = FrameArea;
			if (rcFrame.Contains(rcView))
				ElementsLimitByFrame();
			else
				SetFrame(RectangleF.Union(rcFrame, rcView));
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			bool bChanged = base.MoveNode(iNode, dx, dy, ptMouse, catcher);
			if (bChanged)
				Update();
			return bChanged;
		}

		public override void Modify(EventHandler onChanged, Point ptScreen)
		{
			if (TuningForm == null)
			{
				Form_Tuning_Group_UniAdv frm = new Form_Tuning_Group_UniAdv(ptScreen);
				frm.Owner = ParentForm;
				frm.InitParams(this);
				TuningForm = frm;
				if (onChanged != null)
					frm.Changed += new EventHandler(onChanged);
				frm.Show();
			}
		}

		public new Form_Tuning_Group_UniAdv TuningForm
		{
			get { return formTuningAdv; }
			set { formTuningAdv = value; }
		}

		public override void CloseTuningForm()
		{
			if (formTuningAdv != null)
				formTuningAdv.Close();
		}

		public static Group_UniAdv FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd,
												Delegate_Bounds onCalcElemsArea, Delegate_Bounds onCalcAreaInView,
												Delegate_Draw onDrawElems, Delegate_Move onSynchroMoveElems,
												Delegate_Rect onFrameChange, Delegate_IntoMover onIntoMoverGroup)
		{
			return FromRegistry(frm, regkey, strAdd, (rcFrame, prams, title, rcLimit) =>
				new Group_UniAdv(frm, mvr, rcFrame, prams, title, rcLimit, onCalcElemsArea, onCalcAreaInView,
								 onDrawElems, onSynchroMoveElems, onFrameChange, onIntoMoverGroup)) as Group_UniAdv;
		}
	}
}

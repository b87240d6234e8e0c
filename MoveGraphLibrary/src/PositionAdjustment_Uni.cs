using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Control for positioning a selected object: a coloured circle with a spot on its border (the
	/// spot is dragged to set the object's angle), four arrow buttons around the circle to nudge the
	/// object by one pixel, and a list to the right that shows the object's points and angle. The
	/// buttons and the list are separate objects in the mover; their ParentID is this object's ID.
	/// The angle is in radians, counterclockwise from the X axis (Auxi_Geometry.PointToPoint).
	/// </summary>
	public class PositionAdjustment_Uni : GraphicalObject
	{
		private const int m_version = 820;

		private Form m_form;
		private Mover m_supervisor;
		private PointF m_ptCenter;
		private float m_radius = 40f;
		private double m_angle;
		private Color m_clrArea;
		private Button_Drawing_Uni btnUp, btnDown, btnLeft, btnRight;
		private ListView_Uni m_list;
		private RectangleF m_rcLimit = RectangleF.Empty;

		private static float rSpot = 5f;
		private static float sideButton = 20f;
		private static float spaceButton = 4f;
		private static float spaceList = 12f;

		// Nodes 0..3 are the transparent strips around the limit area.
		public static int Node_Spot = 4;
		public static int Node_Body = 5;

		/// <summary>
		/// pt is the centre of the circle; the spot is put at angleDegrees; the list gets fnt.
		/// </summary>
		public PositionAdjustment_Uni(Form frm, Mover mvr, PointF pt, double angleDegrees, Color areaColor, Font fnt, RectangleF rc_limit)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_ptCenter = pt;
			m_angle = Auxi_Convert.DegreeToRadian(angleDegrees);
			m_clrArea = areaColor;
			float d = m_radius + spaceButton;
			btnUp = new Button_Drawing_Uni(frm, mvr, new RectangleF(pt.X - sideButton / 2, pt.Y - d - sideButton, sideButton, sideButton), DrawArrow_Up);
			btnDown = new Button_Drawing_Uni(frm, mvr, new RectangleF(pt.X - sideButton / 2, pt.Y + d, sideButton, sideButton), DrawArrow_Down);
			btnLeft = new Button_Drawing_Uni(frm, mvr, new RectangleF(pt.X - d - sideButton, pt.Y - sideButton / 2, sideButton, sideButton), DrawArrow_Left);
			btnRight = new Button_Drawing_Uni(frm, mvr, new RectangleF(pt.X + d, pt.Y - sideButton / 2, sideButton, sideButton), DrawArrow_Right);
			m_list = new ListView_Uni(frm, mvr, new RectangleF(btnRight.Right + spaceList, btnUp.Top, 160, 80),
									  new string[] { " ", " " }, fnt, new string[] { " ", " ", " ", " ", " ", " " }, fnt, -1);
			Init(rc_limit);
		}

		private PositionAdjustment_Uni(Form frm, Mover mvr, PointF ptCenter, float radius, double angle, Color areaColor,
									   Button_Drawing_Uni[] btns, ListView_Uni list)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_ptCenter = ptCenter;
			m_radius = radius;
			m_angle = angle;
			m_clrArea = areaColor;
			btnUp = btns[0]; btnDown = btns[1]; btnLeft = btns[2]; btnRight = btns[3];
			m_list = list;
			Init(RectangleF.Empty);
		}

		private void Init(RectangleF rc_limit)
		{
			foreach (Button_Drawing_Uni btn in Buttons)
			{
				btn.Resizing = Resizing.None;
				btn.Movable = false;
				btn.ParentID = ID;
			}
			m_list.ParentID = ID;
			AreaOfLimit = rc_limit;
		}

		private Button_Drawing_Uni[] Buttons { get { return new Button_Drawing_Uni[] { btnUp, btnDown, btnLeft, btnRight }; } }

		public Button_Uni Button_Up { get { return btnUp; } }
		public Button_Uni Button_Down { get { return btnDown; } }
		public Button_Uni Button_Left { get { return btnLeft; } }
		public Button_Uni Button_Right { get { return btnRight; } }
		public ListView_Uni List { get { return m_list; } }

		/// <summary>Angle of the spot, in radians.</summary>
		public double SpotAngle
		{
			get { return m_angle; }
			set { m_angle = value; DefineCover(); }
		}

		public Color AreaColor
		{
			get { return m_clrArea; }
			set { m_clrArea = value; }
		}

		/// <summary>Font of the list.</summary>
		public Font Font
		{
			set
			{
				m_list.Font = value;
				UpdateToList();
			}
		}

		private PointF SpotCenter { get { return Auxi_Geometry.PointToPoint(m_ptCenter, m_angle, m_radius); } }

		private RectangleF CircleArea
		{
			get { return new RectangleF(m_ptCenter.X - m_radius, m_ptCenter.Y - m_radius, 2 * m_radius, 2 * m_radius); }
		}

		/// <summary>Circle, buttons and list together.</summary>
		public RectangleF RectAround
		{
			get
			{
				RectangleF rc = CircleArea;
				foreach (Button_Drawing_Uni btn in Buttons)
					rc = RectangleF.Union(rc, btn.RectAround);
				return RectangleF.Union(rc, m_list.RectAround);
			}
		}

		/// <summary>Drawing and moving are limited to this area; empty means no limit.</summary>
		public RectangleF AreaOfLimit
		{
			set
			{
				Auxi_Geometry.LimitationByRectangle(value, out m_rcLimit);
				foreach (Button_Drawing_Uni btn in Buttons)
					btn.AreaOfLimit = m_rcLimit;
				DefineCover();
			}
		}

		/// <summary>Called after the list was moved, resized or tuned.</summary>
		public void UpdateToList()
		{
			DefineCover();
		}

		public void Draw(Graphics grfx)
		{
			if (!Visible || !VisibleAsMember)
				return;
			if (m_rcLimit != RectangleF.Empty)
				grfx.SetClip(m_rcLimit);
			RectangleF rc = CircleArea;
			using (SolidBrush br = new SolidBrush(m_clrArea))
				grfx.FillEllipse(br, rc);
			grfx.DrawEllipse(Pens.DarkGray, rc);
			PointF ptSpot = SpotCenter;
			grfx.DrawLine(Pens.DarkGray, m_ptCenter, ptSpot);
			Auxi_Drawing.FillCircle(grfx, ptSpot, rSpot, Color.Red);
			Auxi_Drawing.Circle(grfx, ptSpot, rSpot, Pens.White);
			foreach (Button_Drawing_Uni btn in Buttons)
				btn.Draw(grfx);
			m_list.Draw(grfx);
			grfx.ResetClip();
		}

		/// <summary>The control itself, then its buttons and list in front of it.</summary>
		public void IntoMover(Mover mv, int iPos)
		{
			if (!Visible)
				return;
			mv.Insert(iPos, this);
			foreach (Button_Drawing_Uni btn in Buttons)
				btn.IntoMover(mv, iPos);
			m_list.IntoMover(mv, iPos);
		}

		public override void DefineCover()
		{
			CoverNode[] nodes = new CoverNode[Node_Body + 1];
			Auxi_Common.Nodes_Rectangle_TransparentAround(nodes, m_rcLimit);
			nodes[Node_Spot] = new CoverNode(Node_Spot, SpotCenter, rSpot + 1, Cursors.Hand);
			nodes[Node_Body] = new CoverNode(Node_Body, m_ptCenter, m_radius, Movable ? Cursors.SizeAll : Cursors.NoMove2D);
			cover = new Cover(nodes);
			if (TransparentForMover)
				cover.SetBehaviour(Behaviour.Transparent);
		}

		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
		}

		public override void Move(int dx, int dy)
		{
			m_ptCenter += new SizeF(dx, dy);
			foreach (Button_Drawing_Uni btn in Buttons)
				btn.Move(dx, dy);
			m_list.Move(dx, dy);
			DefineCover();
		}

		/// <summary>
		/// The spot goes round the circle after the mouse (the cursor is kept on the spot); the body
		/// moves everything.
		/// </summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			if (iNode == Node_Spot)
			{
				if (ptMouse == Point.Round(m_ptCenter))
					return false;
				m_angle = Auxi_Geometry.Line_Angle(m_ptCenter, ptMouse);
				PointF ptSpot = SpotCenter;
				m_supervisor.MouseTraced = false;
				Cursor.Position = m_form.PointToScreen(Point.Round(ptSpot));
				m_supervisor.MouseTraced = true;
				DefineCover();
				return true;
			}
			if (iNode == Node_Body && Movable)
			{
				Move(dx, dy);
				return true;
			}
			return false;
		}

		private static void DrawArrow(Graphics grfx, RectangleF rc, double angle)
		{
			PointF ptC = new PointF(rc.X + rc.Width / 2, rc.Y + rc.Height / 2);
			float r = Math.Min(rc.Width, rc.Height) * 0.35f;
			PointF[] pts = new PointF[3];
			for (int i = 0; i < 3; i++)
				pts[i] = Auxi_Geometry.PointToPoint(ptC, angle + i * 2 * Math.PI / 3, r);
			grfx.FillPolygon(Brushes.Black, pts);
		}
		private static void DrawArrow_Up(Graphics grfx, RectangleF rc) { DrawArrow(grfx, rc, Math.PI / 2); }
		private static void DrawArrow_Down(Graphics grfx, RectangleF rc) { DrawArrow(grfx, rc, -Math.PI / 2); }
		private static void DrawArrow_Left(Graphics grfx, RectangleF rc) { DrawArrow(grfx, rc, Math.PI); }
		private static void DrawArrow_Right(Graphics grfx, RectangleF rc) { DrawArrow(grfx, rc, 0); }

		private static readonly Delegate_DrawInRect[] drawArrows = { DrawArrow_Up, DrawArrow_Down, DrawArrow_Left, DrawArrow_Right };
		private static readonly string[] namesButtons = { "_Up", "_Down", "_Left", "_Right" };

		/// <summary>
		/// 9 strings (version, centre, radius, angle, area colour) under name; the buttons and the
		/// list under name + "_Up", "_Down", "_Left", "_Right", "_List".
		/// </summary>
		public void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				regkey.SetValue(name, new string[] {
					m_version.ToString(),
					m_ptCenter.X.ToString(), m_ptCenter.Y.ToString(),
					m_radius.ToString(), m_angle.ToString(),
					m_clrArea.A.ToString(), m_clrArea.R.ToString(), m_clrArea.G.ToString(), m_clrArea.B.ToString() },
					RegistryValueKind.MultiString);
				Button_Drawing_Uni[] btns = Buttons;
				for (int i = 0; i < 4; i++)
					btns[i].IntoRegistry(regkey, name + namesButtons[i]);
				m_list.IntoRegistry(regkey, name + "_List");
			}
			catch
			{
			}
		}

		public static PositionAdjustment_Uni FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string name)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue(name);
				if (frm == null || mvr == null || strs == null || strs.Length != 9 || Convert.ToInt32(strs[0]) != m_version)
					return null;
				Button_Drawing_Uni[] btns = new Button_Drawing_Uni[4];
				for (int i = 0; i < 4; i++)
				{
					btns[i] = Button_Drawing_Uni.FromRegistry(frm, mvr, regkey, name + namesButtons[i], drawArrows[i]);
					if (btns[i] == null)
						return null;
				}
				ListView_Uni list = ListView_Uni.FromRegistry(frm, mvr, regkey, name + "_List");
				if (list == null)
					return null;
				return new PositionAdjustment_Uni(frm, mvr, Auxi_Convert.ToPointF(strs, 1), Convert.ToSingle(strs[3]),
												  Convert.ToDouble(strs[4]), Auxi_Convert.ToColor(strs, 5), btns, list);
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
				Auxi_IO.Write_PointF(bw, m_ptCenter);
				bw.Write(m_radius);
				bw.Write(m_angle);
				Auxi_IO.Write_Color(bw, m_clrArea);
				foreach (Button_Drawing_Uni btn in Buttons)
					btn.IntoFile(bw);
				m_list.IntoFile(bw);
			}
			catch
			{
			}
		}

		public static PositionAdjustment_Uni FromFile(Form frm, Mover mvr, BinaryReader br)
		{
			try
			{
				if (frm == null || mvr == null || br.ReadInt32() != m_version)
					return null;
				PointF ptCenter = Auxi_IO.Read_PointF(br);
				float radius = br.ReadSingle();
				double angle = br.ReadDouble();
				Color clr = Auxi_IO.Read_Color(br);
				Button_Drawing_Uni[] btns = new Button_Drawing_Uni[4];
				for (int i = 0; i < 4; i++)
				{
					btns[i] = Button_Drawing_Uni.FromFile(frm, mvr, br, drawArrows[i]);
					if (btns[i] == null)
						return null;
				}
				ListView_Uni list = ListView_Uni.FromFile(frm, mvr, br);
				if (list == null)
					return null;
				return new PositionAdjustment_Uni(frm, mvr, ptCenter, radius, angle, clr, btns, list);
			}
			catch
			{
				return null;
			}
		}
	}
}

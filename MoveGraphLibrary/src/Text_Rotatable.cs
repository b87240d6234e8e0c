/*
 * Draws a text string rotated about its center point on a form and lets the user drag it with the
 * left mouse button or turn it with the right. The measured width and height and the cover, a
 * single polygon over the rotated text rectangle, are recomputed whenever the text, font, location
 * or angle changes through the properties. StartRotation has to run before a right-button drag so
 * the text turns relative to where it was grabbed. An optional label on the form shows the angle
 * in degrees while it exists. The object can be copied, compared, and saved to or restored from
 * the registry or a binary stream.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
	public class Text_Rotatable : GraphicalObject
	{
		#region INTERNAL VARIABLES
		private Form m_form;
		private PointF m_ptCenter; // position where the strings basic point is located
		private string m_text;
		private Font m_font;
		private double m_angle; // strings counterclockwise positive inclination (in radians)
		private Color m_color;
		/// <summary>
		/// Background fill under the text; Draw skips the fill while its alpha is zero.
		/// </summary>
		private SolidBrush brushBack;
		private bool bRotatable;
		/// <summary>
		/// Measured text size, refreshed by CalcSizes after text or font changes; the corners and
		/// cover depend on it.
		/// </summary>
		private float fW;
		private float fH;
		/// <summary>
		/// Angle between the mouse direction and the text direction when a rotation starts, so that
		/// the text keeps its offset from the cursor instead of jumping to it.
		/// </summary>
		private double compensation;
		private Label labelAngle;

		private int m_version = 701;
		#endregion

		#region CONSTRUCTION
		public Text_Rotatable(Form frm, PointF ptCenter, string txt, Font fnt, double angleDeg, Color clr)
		{
			// Construction continues after this message, and frm is used below.
			if(frm == null)
			{
				MessageBox.Show("Text_Rotatable or derived classes cannot be organized in an undefined form", "Text_Rotatable constructor");
			}
			m_form = frm;
			m_ptCenter = ptCenter;
			m_text = CheckedText(txt);
			m_font = fnt;
			m_color = clr;
			// The angle is converted to radians and limited once here; the Angle property setter
			// does not limit it.
			m_angle = Auxi_Common.LimitedRadian(Auxi_Convert.DegreeToRadian(angleDeg));
			CalcSizes();
			brushBack = new SolidBrush(Auxi_Colours.TransparentColor(frm.BackColor, 1.0));
			bRotatable = true;
		}

		public Text_Rotatable(Form frm, PointF ptCenter, string txt, Font fnt, double angleDeg) : this(frm, ptCenter, txt, fnt, angleDeg, frm.ForeColor) {}
		public Text_Rotatable(Form frm, PointF ptCenter, string txt, Font fnt, Color clr) : this(frm, ptCenter, txt, fnt, 0.0, clr) {}
		public Text_Rotatable(Form frm, PointF ptCenter, string txt, double angleDeg, Color clr) : this(frm, ptCenter, txt, frm.Font, angleDeg, clr) {}
		public Text_Rotatable(Form frm, PointF ptCenter, string txt, Font fnt) : this(frm, ptCenter, txt, fnt, 0.0, frm.ForeColor) {}
		public Text_Rotatable(Form frm, Point ptCenter, string txt, double angleDeg) : this(frm, (PointF)ptCenter, txt, frm.Font, angleDeg, frm.ForeColor) {}
		public Text_Rotatable(Form frm, PointF ptCenter, string txt, Color clr) : this(frm, ptCenter, txt, frm.Font, 0.0, clr) {}
		public Text_Rotatable(Form frm, PointF ptCenter, string txt) : this(frm, ptCenter, txt, frm.Font, 0.0, frm.ForeColor) {}
		#endregion

		#region METHODS
		private static string CheckedText(string txt)
		{
			if(string.IsNullOrEmpty(txt))
			{
				return "Undefined";
			}
			return txt;
		}

		public void ChangeIDs(long idNew)
		{
			ID = idNew; // only ID
		}

		/// <summary>
		/// Copies the text, appearance, Movable and Rotatable to a new object at ptCenter; the ID,
		/// ParentID and visibility flags are not copied.
		/// </summary>
		public static Text_Rotatable Copy(Form frm, Point ptCenter, Text_Rotatable src)
		{
			Text_Rotatable copy = new Text_Rotatable(frm, ptCenter, string.Copy(src.Text), src.Font, src.Angle_Degree, src.Color);
			copy.BackColor = src.BackColor;
			copy.Movable = src.Movable;
			copy.Rotatable = src.Rotatable;
			return copy;
		}

		/// <summary>
		/// Nothing is copied when both objects share an ID. The angle is assigned before Font so
		/// that the Font setter rebuilds the cover with the new angle.
		/// </summary>
		public void CopyView(Text_Rotatable src)
		{
			if(ID != src.ID)
			{
				m_angle = src.Angle;
				Font = src.Font;
				m_color = src.Color;
				brushBack.Color = src.BackColor;
			}
		}

		public bool IsEqual(Text_Rotatable textCompare)
		{
			// Font is compared with ==, which compares references, so two equal fonts held in
			// different objects do not match.
			if(m_text == textCompare.Text && m_ptCenter == textCompare.Location
			   && m_font == textCompare.Font && m_angle == textCompare.Angle
			   && m_color == textCompare.Color && brushBack.Color == textCompare.BackColor)
			{
				return true;
			}
			return false;
		}

		private void CalcSizes()
		{
			SizeF sz = Auxi_Geometry.String_Measure(m_form, m_text, m_font);
			fW = sz.Width;
			fH = sz.Height;
		}
		#endregion

		#region PROPERTIES
		public int Version
		{
			get { return m_version; }
		}
		public Form ParentForm
		{
			get { return m_form; }
			set { if(value != null) { m_form = value; } }
		}
		public PointF Location
		{
			get { return m_ptCenter; }
			set { m_ptCenter = value; DefineCover(); }
		}
		public string Text
		{
			get { return m_text; }
			set
			{
				if(!string.IsNullOrEmpty(value))
				{
					m_text = value;
					CalcSizes();
					DefineCover();
				}
			}
		}
		public SizeF Size
		{
			get { return new SizeF(fW, fH); }
		}
		public float Width
		{
			get { return fW; }
		}
		public float Height
		{
			get { return fH; }
		}
		public Font Font
		{
			get { return m_font; }
			set { m_font = value; CalcSizes(); DefineCover(); }
		}
		public double Angle
		{
			get { return m_angle; }
			set { m_angle = value; DefineCover(); UpdateLabelAngle(); }
		}
		public double Angle_Degree
		{
			get { return Auxi_Convert.RadianToDegree(m_angle); }
			set { m_angle = Auxi_Common.LimitedRadian(Auxi_Convert.DegreeToRadian(value)); DefineCover(); UpdateLabelAngle(); }
		}
		public bool Horizontal
		{
			get
			{
				double angl = Auxi_Common.LimitedRadian(m_angle);
				// Exact comparisons, so an angle only close to 0 or ±π does not count as
				// horizontal.
				if(angl == -Math.PI || angl == 0 || angl == Math.PI)
					return true;
				else
					return false;
			}
			set
			{
				if(value == true)
				{
					double angl = Auxi_Common.LimitedRadian(m_angle);
					// Snaps to the nearest horizontal angle: 2.0 rad becomes π, -2.0 becomes -π,
					// and 1.0 becomes 0. Setting false does nothing.
					if(angl > Math.PI/2)
						Angle = Math.PI;
					else
						if(angl < -Math.PI/2)
							Angle = -Math.PI;
						else
							Angle = 0;
				}
			}
		}
		public bool Vertical
		{
			get
			{
				double angl = Auxi_Common.LimitedRadian(m_angle);
				if(angl == -Math.PI/2 || angl == Math.PI/2)
					return true;
				else
					return false;
			}
			set
			{
				if(value == true)
				{
					double angl = Auxi_Common.LimitedRadian(m_angle);
					// Angles from 0 upward become π/2 and negative ones become -π/2; false is
					// ignored.
					if(angl >= 0)
						Angle = Math.PI/2;
					else
						Angle =-Math.PI/2;
				}
			}
		}
		private void UpdateLabelAngle()
		{
			if(labelAngle != null)
			{
				labelAngle.Text = Convert.ToInt32(Auxi_Common.LimitedDegree(Angle_Degree)).ToString();
				labelAngle.Update();
			}
		}
		public Color Color
		{
			get { return m_color; }
			set { m_color = value; }
		}
		public Color BackColor
		{
			get { return brushBack.Color; }
			set { brushBack.Color = value; }
		}
		public SolidBrush BackBrush
		{
			get { return brushBack; }
		}
		public double Transparency
		{
			get { return Auxi_Colours.Transparency(brushBack.Color); }
			// The value is clamped to 0 to 1 and turned into alpha 255*(1-value), keeping RGB;
			// 0.25 gives 191.25, rounded to 191.
			set { Color tmp = brushBack.Color; brushBack.Color = Color.FromArgb(Convert.ToInt32(255.0*(1.0-Math.Min(Math.Max(0.0, value), 1.0))), (int)tmp.R, (int)tmp.G, (int)tmp.B); }
		}
		public bool Rotatable
		{
			get { return bRotatable; }
			set { bRotatable = value; }
		}
		#endregion

		#region LABEL INFORMATION
		public void StartRotation(PointF ptMouse)
		{
			// Y is negated so angles are counterclockwise. Example: text at 0.3 rad and mouse at
			// 1.0 rad give compensation 0.7, and a later mouse angle of 1.2 turns the text to 0.5.
			double angle0 = -Math.Atan2(ptMouse.Y - Location.Y, (double)(ptMouse.X - Location.X));
			compensation = Auxi_Common.LimitedRadian(angle0 - m_angle);
		}
		public void AngleLabel(bool bShowLabel)
		{
			if(bShowLabel)
			{
				// The label is sized to fit the string "-289" in the form's font, plus padding.
				SizeF textSz = Auxi_Geometry.String_Measure(m_form, "-289", m_form.Font);
				float fLabelW = textSz.Width + 10.0f;
				float fLabelH = textSz.Height + 4.0f;
				float x, y;
				// The label goes beside the text on the side nearer the form's horizontal center,
				// and below or above the text's center line depending on the vertical half.
				if(Location.X < m_form.ClientSize.Width/2)
					x = Location.X + (Width/2.0f + 6.0f);
				else
					x = Location.X - (Width/2.0f + 6.0f + fLabelW);
				if(Location.Y < m_form.ClientSize.Height/2)
					y = Location.Y;
				else
					y = Location.Y - fLabelH;
				labelAngle = Auxi_Common.CreateInfoLabel(new PointF(x, y), fLabelW, fLabelH, Convert.ToInt32(Auxi_Common.LimitedDegree(Angle_Degree)).ToString());
				m_form.Controls.Add(labelAngle);
				labelAngle.BringToFront();
			}
		}
		/// <summary>
		/// Removes the angle label from the form; after this UpdateLabelAngle does nothing.
		/// </summary>
		public void Release()
		{
			if(labelAngle != null)
			{
				m_form.Controls.Remove(labelAngle);
				labelAngle = null;
			}
		}
		#endregion

		#region RECTANGLE FRAME AROUND
		public PointF[] Corners
		{
			get { return Auxi_Geometry.StringsRectangle_Corners(fW, fH, m_angle, m_ptCenter, TextBasis.M); }
		}
		public PointF[] BasicPoints
		{
			get { return Auxi_Geometry.StringsRectangle_SpecialPoints(fW, fH, m_angle, m_ptCenter, TextBasis.M); }
		}
		public PointF[] Frame
		{
			get { return Corners; }
		}
		public RectangleF RectAround
		{
			get
			{
				// The bounding rectangle is axis-aligned around the special points of the rotated
				// text rectangle.
				PointF[] ptAll = Auxi_Geometry.StringsRectangle_SpecialPoints(fW, fH, m_angle, m_ptCenter, TextBasis.M);
				return Auxi_Geometry.RectangleAroundPoints(ptAll);
			}
		}
		#endregion

		#region DRAWING
		public void Draw(Graphics grfx)
		{
			if(Visible)
			{
				if(brushBack.Color.A != 0) // see Auxi_Colours.TransparentColor
				{
					grfx.FillPolygon(brushBack, Corners);
				}
				Auxi_Drawing.Text(grfx, m_text, m_font, m_angle, m_color, m_ptCenter, TextBasis.M);
			}
		}
		#endregion

		#region OVERRIDE Cover
		/// <summary>
		/// A single node 0 covers the rotated rectangle, so MoveNode never needs to tell nodes
		/// apart.
		/// </summary>
		public override void DefineCover() // cover covers the whole string
		{
			cover = new Cover(new CoverNode(0, Corners, Cursors.Hand));
			if(!Movable)
			{
				cover.SetCursor(Cursors.NoMove2D);
			}
			if(TransparentForMover)
			{
				cover.SetBehaviour(Behaviour.Transparent);
			}
		}
		#endregion

		#region OVERRIDE GraphicalObject
		public override void Move(int dx, int dy)
		{
			// Only the center moves; the size and angle are unchanged, so rebuilding the cover is
			// enough.
			m_ptCenter += new Size(dx, dy);
			DefineCover();
		}
		/// <summary>
		/// Left button moves when Movable, right button rotates when Rotatable; the return value
		/// reports whether anything changed.
		/// </summary>
		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			bool done = false;
			if(catcher == MouseButtons.Left)
			{
				if(Movable)
				{
					Move(dx, dy);
					done = true;
				}
			}
			else if(catcher == MouseButtons.Right && bRotatable)
			{
				double angle = -Math.Atan2(ptMouse.Y-m_ptCenter.Y, ptMouse.X-m_ptCenter.X);
				// The angle passes through the Angle property, so the cover and any angle label
				// follow, but it is not limited to a range.
				Angle = angle-compensation;
				done = true;
			}
			return done;
		}
		#endregion

		#region STORAGE
		public void IntoRegistry(RegistryKey regkey, string name)
		{
			try
			{
				// Layout of the 23 strings read by FromRegistry. Index 17 holds the ID, which
				// FromRegistry does not restore.
				regkey.SetValue(name, new string[23] {
				                m_version.ToString(),
				                Location.X.ToString(),
				                Location.Y.ToString(),
				                Text,
				                Font.Name.ToString(),
				                Font.SizeInPoints.ToString(),
				                ((Int32)Font.Style).ToString(),
				                Angle_Degree.ToString(),
				                Color.A.ToString(),
				                Color.R.ToString(),
				                Color.G.ToString(),
				                Color.B.ToString(),
				                BackColor.A.ToString(),
				                BackColor.R.ToString(),
				                BackColor.G.ToString(),
				                BackColor.B.ToString(),
				                Rotatable.ToString(),
				                ID.ToString(),
				                ParentID.ToString(),
				                Movable.ToString(),
				                Visible.ToString(),
				                VisibleAsMember.ToString(),
				                TransparentForMover.ToString()}
				                , RegistryValueKind.MultiString);
			}
			catch { }
		}

		public static Text_Rotatable FromRegistry(Form frm, RegistryKey regkey, string name)
		{
			try
			{
				string[] storage = (string[])regkey.GetValue(name);
				// Only exactly 23 entries and version 701 are accepted.
				if(frm != null && storage != null && storage.Length == 23 && Convert.ToInt32(storage[0]) == 701)
				{
					Text_Rotatable txt = new Text_Rotatable(frm, Auxi_Convert.ToPointF(storage, 1), storage[3], Auxi_Convert.ToFont(storage, 4), Convert.ToDouble(storage[7]), Auxi_Convert.ToColor(storage, 8));
					if(txt != null)
					{
						txt.BackColor = Auxi_Convert.ToColor(storage, 12);
						txt.Rotatable = Convert.ToBoolean(storage[16]);
						txt.ParentID = Convert.ToInt64(storage[18]);
						txt.Movable = Convert.ToBoolean(storage[19]);
						txt.Visible = Convert.ToBoolean(storage[20]);
						txt.VisibleAsMember = Convert.ToBoolean(storage[21]);
						txt.TransparentForMover = Convert.ToBoolean(storage[22]);
					}
					return txt;
				}
				return null;
			}
			catch
			{
				return null;
			}
		}

		public void IntoFile(BinaryWriter bw)
		{
			try
			{
				// The write order must match the reads in FromFile, including the argument order
				// of its constructor call.
				bw.Write(m_version);

				Auxi_IO.Write_PointF(bw, m_ptCenter);
				bw.Write(Text);
				Auxi_IO.Write_Font(bw, Font);
				bw.Write(Angle_Degree);
				Auxi_IO.Write_Color(bw, Color);
				Auxi_IO.Write_Color(bw, BackColor);
				bw.Write(Rotatable);
				bw.Write(ID);
				bw.Write(ParentID);
				bw.Write(Movable);
				bw.Write(Visible);
				bw.Write(VisibleAsMember);
				bw.Write(TransparentForMover);
			}
			catch { }
		}

		public static Text_Rotatable FromFile(Form frm, BinaryReader br, bool bRestoreID)
		{
			try
			{
				int ver = br.ReadInt32();

				if(ver == 701)
				{
					// C# evaluates arguments left to right, so the point, text, font, angle and
					// color are read in the order IntoFile wrote them.
					Text_Rotatable txt = new Text_Rotatable(frm, Auxi_IO.Read_PointF(br), br.ReadString(), Auxi_IO.Read_Font(br), br.ReadDouble(), Auxi_IO.Read_Color(br));

					Color backColor = Auxi_IO.Read_Color(br);
					bool rotatable = br.ReadBoolean();

					// Both IDs must be read to keep the stream aligned, even when the ID is not
					// restored.
					long ID = br.ReadInt64(); // ID
					long parentID = br.ReadInt64(); // parentID
					bool movable = br.ReadBoolean();
					bool visible = br.ReadBoolean();
					bool visibleAsMember = br.ReadBoolean();
					bool transparentForMover = br.ReadBoolean();
					if(txt != null)
					{
						txt.BackColor = backColor;
						txt.Rotatable = rotatable;
						if(bRestoreID)
						{
							txt.ID = ID;
						}
						txt.ParentID = parentID;
						txt.Movable = movable;
						txt.Visible = visible;
						txt.VisibleAsMember = visibleAsMember;
						txt.TransparentForMover = transparentForMover;
					}
					return txt;
				}
				return null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Loads without restoring the stored ID, so the object keeps the ID given at construction.
		/// </summary>
		public static Text_Rotatable FromFile(Form frm, BinaryReader br)
		{
			return FromFile(frm, br, false);
		}
		#endregion
	}
}

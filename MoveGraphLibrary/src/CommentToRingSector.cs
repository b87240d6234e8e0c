/*
 * Shows a rotatable text comment attached to one sector of a RingArea, placed by an angle offset
 * from that sector's start and a coefficient measured across the ring's radii. The position is
 * recomputed from the cached parent center and radii whenever the coefficient, offset angle, ring
 * rotation or ring geometry changes. Move runs the other way and derives the coefficient and
 * offset from a dragged location. The shown text combines the plain comment with the sector's
 * value and percentage according to TextView. Registry and binary storage write the ring-relative
 * parameters, not an absolute location.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;
using System.IO;

namespace MoveGraphLibrary
{
	public class CommentToRingSector : Text_Rotatable
	{
		#region INTERNAL VARIABLES
		/// <summary>
		/// Radial coefficient: 0 to 1 between the inner and outer radius, and negative inside the
		/// inner circle, as Move computes it.
		/// </summary>
		private double coef;
		private int iSector;
		private RingArea ringareaParent;
		/// <summary>
		/// Offset in radians from the sector's start angle to the comment's direction from the ring
		/// center.
		/// </summary>
		private double angleToSectorStart;
		/// <summary>
		/// Comment text without the value or percentage parts that ChangeCombinedText may add.
		/// </summary>
		private string m_puretext;
		private SectorCommentTextView m_textView;
		/// <summary>
		/// Cached copies of the parent's geometry, used by every location recalculation;
		/// NewSectorParams replaces them.
		/// </summary>
		private float radiusInnerParent;
		private float radiusOuterParent;
		private PointF ptCenterParent;

		private int m_version = 701;
		#endregion

		#region CONSTRUCTION
		/// <summary>
		/// The base location comes from the clamped sector number, but iSector keeps the absolute
		/// value of iSec, so a negative iSec places the text at sector 0 while Sector reports its
		/// absolute value.
		/// </summary>
		public CommentToRingSector(Form frm, RingArea ringarea, int iSec, double angleToSec, double coefToCenter, string txt, Font fnt, Color clr, double angleDegree)
			: base(frm, Auxi_Geometry.PointByRingCoefficient(ringarea.Center, ringarea.InnerRadius, ringarea.OuterRadius, Auxi_Common.LimitedRadian(ringarea.SectorStartAngle(CheckedSectorNum(iSec, ringarea)) + angleToSec), coefToCenter), CheckedText(txt), fnt, angleDegree, clr)
		{
			// The parent's ID is kept so the comment can be matched to its ring; the file and
			// registry loaders may overwrite it.
			ParentID = ringarea.ID;
			// Sector numbers are stored as their absolute values.
			coef = coefToCenter;
			iSector = Math.Abs(iSec);
			ringareaParent = ringarea;
			angleToSectorStart = Auxi_Common.LimitedRadian(angleToSec);
			m_puretext = CheckedText(txt);
			// The initial view is Text, which matches the plain text already passed to the base,
			// so no combined text has to be built here.
			m_textView = SectorCommentTextView.Text;
			radiusInnerParent = ringarea.InnerRadius;
			radiusOuterParent = ringarea.OuterRadius;
			ptCenterParent = ringarea.Center;
		}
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

		/// <summary>
		/// Clamps to the range 0 to Values.Length; for example -2 becomes 0.
		/// </summary>
		private static int CheckedSectorNum(int iNum, RingArea ring)
		{
			return Math.Min(Math.Max(0, iNum), ring.Values.Length);
		}
		#endregion

		#region PROPERTIES
		/// <summary>
		/// Sealed so that derived classes cannot turn the cover display back on.
		/// </summary>
		public sealed override bool ShowCover
		{
			// always FALSE!
			get { return false; }
		}
		public double PositionCoefficient
		{
			get { return coef; }
			set
			{
				// Negative values are ignored here, although Move can store a negative coefficient
				// for a point inside the inner circle.
				if(value >= 0)
				{
					coef = value;
					Location = Auxi_Geometry.PointByRingCoefficient(ptCenterParent, radiusInnerParent, radiusOuterParent, ringareaParent.SectorStartAngle(iSector) + angleToSectorStart, coef);
				}
			}
		}
		public string PureText
		{
			get { return m_puretext; }
			set
			{
				if(!string.IsNullOrEmpty(value))
				{
					m_puretext = value;
					ChangeCombinedText();
				}
			}
		}
		/// <summary>
		/// Builds the displayed text from the sector's value and its share of the sum of all
		/// values. Example: values 10, 30 and 60, sector 1, view Percent gives 30*100/100 = 30 and
		/// the text "30" plus "%". Each assignment goes through base.Text, so the size and cover
		/// are recomputed.
		/// </summary>
		public void ChangeCombinedText()
		{
			string valString = ringareaParent.Values[iSector].ToString(ringareaParent.ValuesFormat);
			string percString;
			double fPerc = (ringareaParent.Values[iSector]*100)/Auxi_Common.SumArray(ringareaParent.Values, false);
			percString = fPerc.ToString(ringareaParent.PercentsFormat);

			switch(m_textView)
			{
				case SectorCommentTextView.Text:
					base.Text = m_puretext;
					break;
				case SectorCommentTextView.Value:
					base.Text = valString;
					break;
				case SectorCommentTextView.Percent:
					base.Text = percString + "%";
					break;
				case SectorCommentTextView.TextValue:
					base.Text = m_puretext + " (" + valString + ")";
					break;
				case SectorCommentTextView.TextPercent:
					base.Text = m_puretext + " (" + percString + "%)";
					break;
				case SectorCommentTextView.ValuePercent:
					base.Text = valString + " (" + percString + "%)";
					break;
				case SectorCommentTextView.TextValuePercent:
					base.Text = m_puretext + " - " + valString + " (" + percString + "%)";
					break;
				default:
					base.Text = m_puretext;
					break;
			}
		}

		public int Sector
		{
			get { return iSector; }
		}
		/// <summary>
		/// Hides the base Text: reading gives the combined display, while writing replaces only the
		/// pure text and then rebuilds the display. Code that holds the object as Text_Rotatable
		/// calls the base setter instead.
		/// </summary>
		public new string Text // NEW REPLACE OF inherited Text into Text_Rotatable!
		{
			get { return base.Text; }
			set { if(!string.IsNullOrEmpty(value)) { PureText = value; } }
		}
		public SectorCommentTextView TextView
		{
			get { return m_textView; }
			// Every assignment rebuilds the display text, even when the view is unchanged.
			set { m_textView = value; ChangeCombinedText(); }
		}
		#endregion

		#region DEPENDING ON PARENT AREA
		/// <summary>
		/// Call after the parent ring turns; the sector start angle is read again from the parent
		/// while the cached radii and center are kept.
		/// </summary>
		public void RingRotated()
		{
			Location = Auxi_Geometry.PointByRingCoefficient(ptCenterParent, radiusInnerParent, radiusOuterParent, ringareaParent.SectorStartAngle(iSector) + angleToSectorStart, coef);
		}
		/// <summary>
		/// Mirrors the comment across the sector's start direction.
		/// </summary>
		public void ChangeAngleStartSign()
		{
			angleToSectorStart *= -1;
			Location = Auxi_Geometry.PointByRingCoefficient(ptCenterParent, radiusInnerParent, radiusOuterParent, ringareaParent.SectorStartAngle(iSector) + angleToSectorStart, coef);
		}
		/// <summary>
		/// Uses the given angleStart instead of asking the parent. The radii are made positive and
		/// ordered, so rIn -50 and rOut 20 are stored as inner 20 and outer 50.
		/// </summary>
		public void NewSectorParams(PointF ptC, float rIn, float rOut, double angleStart)
		{
			// just arrange not to be other than positive and Out greater than In!
			rIn = Math.Abs(rIn);
			rOut = Math.Abs(rOut);
			float tmp1 = Math.Min(rIn, rOut);
			float tmp2 = Math.Max(rIn, rOut);
			rIn = tmp1;
			rOut = tmp2;
			ptCenterParent = ptC;
			radiusInnerParent = rIn;
			radiusOuterParent = rOut;
			Location = Auxi_Geometry.PointByRingCoefficient(ptC, rIn, rOut, angleStart + angleToSectorStart, coef);
		}
		/// <summary>
		/// The new offset is stored as given, without LimitedRadian.
		/// </summary>
		public void NewRoundPosition(double angleStart, double angleFromStart)
		{
			angleToSectorStart = angleFromStart;
			Location = Auxi_Geometry.PointByRingCoefficient(ptCenterParent, radiusInnerParent, radiusOuterParent, angleStart + angleToSectorStart, coef);
		}
		/// <summary>
		/// Absolute direction of the comment from the ring center.
		/// </summary>
		public double AngleToCenter
		{
			get { return ringareaParent.SectorStartAngle(iSector) + angleToSectorStart; }
		}
		#endregion

		#region DRAWING
		public new void Draw(Graphics grfx) // NEW REPLACE OF inherited Draw into Text_Rotatable  !!!
		{
			if(Visible)
			{
				base.Draw(grfx);
			}
		}
		#endregion

		#region OVERRIDE GraphicalObject
		/// <summary>
		/// After the base shifts the location, the coefficient and offset angle are derived back
		/// from it. Example: inner 40, outer 100, distance 70 gives (70-40)/60 = 0.5, and distance
		/// 20 gives -1 + 20/40 = -0.5.
		/// </summary>
		public override void Move(int dx, int dy) // public override OF GraphicalObject
		{
			base.Move(dx, dy);
			// change coefficient
			double dist = Auxi_Geometry.Distance(ptCenterParent, Location);
			if(dist <= radiusInnerParent)
				coef = -1.0 + dist/radiusInnerParent;
			else
				if(dist <= radiusOuterParent)
				coef = (dist-radiusInnerParent)/(radiusOuterParent-radiusInnerParent);
			else
				coef = Math.Max(1.0, dist-radiusOuterParent);
			// change angle to sector start
			double angle0 = ringareaParent.SectorStartAngle(iSector); // sector start angle
			double angle;
			// Y is negated so that angles grow counterclockwise on a screen whose y axis points
			// down.
			angle = -Math.Atan2(Location.Y-ptCenterParent.Y, Location.X-ptCenterParent.X);
			angleToSectorStart = Auxi_Common.LimitedRadian(angle-angle0);
		}
		#endregion

		#region STORAGE
		public new void IntoRegistry(RegistryKey regkey, string name) // NEW REPLACE OF inherited IntoRegistry into Text_Rotatable  !!!
		{
			try
			{
				// Layout of the 17 strings: 0 version, 1 sector, 2 offset angle, 3 coefficient, 4
				// view, 5 pure text, 6 to 8 font, 9 angle in degrees, 10 to 13 color ARGB, 14 ID,
				// 15 ParentID, 16 Visible. FromRegistry reads these indices, so the two must
				// change together.
				regkey.SetValue(name, new string[17] {
				                m_version.ToString(),
				                iSector.ToString(),
				                angleToSectorStart.ToString(),
				                coef.ToString(),
				                ((Int32)m_textView).ToString(),
				                m_puretext,
				                Font.Name.ToString(),
				                Font.SizeInPoints.ToString(),
				                ((Int32)Font.Style).ToString(),
				                Angle_Degree.ToString(),
				                Color.A.ToString(),
				                Color.R.ToString(),
				                Color.G.ToString(),
				                Color.B.ToString(),
				                ID.ToString(),
				                ParentID.ToString(),
				                Visible.ToString()}
				                , RegistryValueKind.MultiString);
			}
			catch { }
		}

		public static CommentToRingSector FromRegistry(Form form, RingArea ringParent, RegistryKey regkey, string name)
		{
			try
			{
				string[] storage = (string[])regkey.GetValue(name);
				// Accepts any version from 605 up and any array with at least 17 entries.
				if(form != null && ringParent != null && storage != null && storage.Length >= 17 && Convert.ToInt32(storage[0]) >= 605)
				{
					CommentToRingSector ctrs = new CommentToRingSector(form, ringParent, Convert.ToInt32(storage[1]), Convert.ToDouble(storage[2]), Convert.ToDouble(storage[3]), storage[5], Auxi_Convert.ToFont(storage, 6), Auxi_Convert.ToColor(storage, 10), Convert.ToDouble(storage[9]));
					if(ctrs != null)
					{
						// Setting TextView after construction rebuilds the combined text from the
						// stored view.
						ctrs.TextView = (SectorCommentTextView)Convert.ToInt32(storage[4]);
						ctrs.ID = Convert.ToInt64(storage[14]);
						// The stored ParentID replaces the one the constructor took from
						// ringParent.
						ctrs.ParentID = Convert.ToInt64(storage[15]);
						ctrs.Visible = Convert.ToBoolean(storage[16]);
					}
					return ctrs;
				}
				return null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// The write order must match the read order in FromFile.
		/// </summary>
		public new void IntoFile(BinaryWriter bw) // NEW REPLACE OF inherited IntoFile into Text_Rotatable  !!!
		{
			try
			{
				bw.Write(m_version);

				bw.Write(iSector);
				bw.Write(angleToSectorStart);
				bw.Write(coef);
				bw.Write((Int32)m_textView);
				bw.Write(m_puretext);
				Auxi_IO.Write_Font(bw, Font);
				bw.Write(Angle_Degree);
				Auxi_IO.Write_Color(bw, Color);
				bw.Write(ID);
				bw.Write(ParentID);
				bw.Write(Visible);
			}
			catch { }
		}

		public static CommentToRingSector FromFile(Form form, RingArea ringParent, BinaryReader br, bool bRestoreID)
		{
			try
			{
				int ver = br.ReadInt32();
				// Only the version has been consumed when this returns for a null form.
				if(form == null || ver < 605)
					return null;
				int iSec = br.ReadInt32();
				double angToStart = br.ReadDouble();
				double coefPos = br.ReadDouble();
				SectorCommentTextView textView = (SectorCommentTextView)br.ReadInt32();
				string txt = br.ReadString();
				Font fnt = Auxi_IO.Read_Font(br);
				double angDeg = br.ReadDouble();
				Color col = Auxi_IO.Read_Color(br);
				long ID = br.ReadInt64(); // ID
				// The stored parent ID is read only to advance the stream; the constructor already
				// set ParentID from ringParent.
				br.ReadInt64(); // parentID
				bool visible = br.ReadBoolean();

				// A null ringParent makes this call throw, and the catch turns that into a null
				// result.
				CommentToRingSector ctrs = new CommentToRingSector(form, ringParent, iSec, angToStart, coefPos, txt, fnt, col, angDeg);
				if(ctrs != null)
				{
					ctrs.TextView = textView;

					if(bRestoreID)
					{
						ctrs.ID = ID;
					}
					ctrs.Visible = visible;
				}
				return ctrs;
			}
			catch
			{
				return null;
			}
		}
		
		public new static CommentToRingSector FromFile(Form form, RingArea ringParent, BinaryReader br)
		{
			return FromFile(form, ringParent, br, false);
		}
		#endregion
	}
}

/*
 * Adds to the two-end strip a border on each side that resizes it and a body that drags it. Press
 * must run before MoveNode on an end so that the stored mouse offset belongs to the current drag.
 * Widths stay within the RectRange. The ends remain shares of the width, so they stretch with the
 * strip. The rectangle, range and ends are saved as ten strings under one registry value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
	/// <summary>
	/// A TwoEndFiller on a form and its mover: besides its two ends (Node_minFilling,
	/// Node_maxFilling), the strip is moved by its body and resized by its left and right
	/// borders within a RectRange; the layout is kept in the registry.
	/// </summary>
	public class TwoEndFiller_Adh : TwoEndFiller
	{
		public static int Node_minFilling = 0;
		public static int Node_maxFilling = 1;
		static int Node_Border_Left = 2;
		static int Node_Border_Right = 3;
		static int Node_Body = 4;
		static string nameElem = "TwoEndFiller_Adh";

		Form m_form;
		Mover m_supervisor;
		RectRange m_range;
		float dxPressed;

		/// <summary>
		/// The base constructor takes a start and a filled length, so to - from is passed and
		/// SetFilling rebuilds to. The base constructor already calls this class's DefineCover,
		/// before these fields are set; that override reads only the strip and the ends.
		/// </summary>
		public TwoEndFiller_Adh(Form frm, Mover mvr, RectangleF rc, RectRange range, double from, double to)
			: base(rc, from, to - from)
		{
			m_form = frm;
			m_supervisor = mvr;
			m_range = range;
		}

		public double FillingFrom { get { return coefFrom; } }
		public double FillingTo { get { return coefTo; } }

		/// <summary>The strip with room for the end marks.</summary>
		public RectangleF RectAround { get { return RectangleF.Inflate(rcStrip, radiusEnd + 1, radiusEnd + 1); } }

		/// <summary>Keeps the distance between the mouse and the pressed end, so the end does not jump.</summary>
		public void Press(Point ptMouse, MouseButtons catcher, int iNode)
		{
			// Only the two end nodes record an offset. Example: an end at x = 100 pressed at x =
			// 97 gives dxPressed = 3.
			if (catcher == MouseButtons.Left && iNode <= Node_maxFilling)
				dxPressed = EndPoint(iNode == Node_minFilling ? coefFrom : coefTo).X - ptMouse.X;
		}

		public override void DefineCover()
		{
			// The border nodes are 6 pixels wide, centred on each vertical edge, and reach 2
			// pixels above and below the strip.
			float l = rcStrip.Left, r = rcStrip.Right, t = rcStrip.Top - 2, h = rcStrip.Height + 4;
			cover = new Cover(new CoverNode[] {
				new CoverNode(Node_minFilling, EndPoint(coefFrom), radiusEnd + 1, Cursors.SizeWE),
				new CoverNode(Node_maxFilling, EndPoint(coefTo), radiusEnd + 1, Cursors.SizeWE),
				new CoverNode(Node_Border_Left, new RectangleF(l - 3, t, 6, h), Cursors.SizeWE),
				new CoverNode(Node_Border_Right, new RectangleF(r - 3, t, 6, h), Cursors.SizeWE),
				new CoverNode(Node_Body, rcStrip) });
		}

		public override bool MoveNode(int iNode, int dx, int dy, Point ptMouse, MouseButtons catcher)
		{
			if (catcher != MouseButtons.Left)
				return false;
			if (iNode <= Node_maxFilling)
				return base.MoveNode(iNode, dx, dy, new Point(ptMouse.X + (int)dxPressed, ptMouse.Y), catcher);
			if (iNode == Node_Body)
			{
				Move(dx, dy);
				return true;
			}
			// Dragging the left border to the right narrows the strip; dragging the right border
			// to the right widens it. Example: width 200 and a left-border dx = 10 give w = 190,
			// and X moves by 10, so the right edge stays put.
			float w = rcStrip.Width + ((iNode == Node_Border_Left) ? -dx : dx);
			// A width outside the range rejects the whole step and leaves the strip unchanged.
			if (w < m_range.MinWidth || w > m_range.MaxWidth)
				return false;
			if (iNode == Node_Border_Left)
				rcStrip.X += dx;
			rcStrip.Width = w;
			return true;
		}

		public void IntoMover(Mover mvr, int iPos)
		{
			mvr.Insert(iPos, this);
		}

		public void IntoRegistry(RegistryKey regkey, string strAdd)
		{
			try
			{
				// Strings 0-3 hold the strip, 4-7 the range and 8-9 the two ends; FromRegistry
				// reads them back at these indexes.
				regkey.SetValue(nameElem + strAdd, new string[] {
					rcStrip.Left.ToString(), rcStrip.Top.ToString(), rcStrip.Width.ToString(), rcStrip.Height.ToString(),
					m_range.MinWidth.ToString(), m_range.MaxWidth.ToString(), m_range.MinHeight.ToString(), m_range.MaxHeight.ToString(),
					coefFrom.ToString(), coefTo.ToString() },
					RegistryValueKind.MultiString);
			}
			catch
			{ }
		}

		public static TwoEndFiller_Adh FromRegistry(Form frm, Mover mvr, RegistryKey regkey, string strAdd)
		{
			try
			{
				string[] strs = (string[])regkey.GetValue(nameElem + strAdd);
				// A missing or short value gives null, and so does any conversion failure through
				// the catch below.
				if (strs == null || strs.Length < 10)
					return null;
				return new TwoEndFiller_Adh(frm, mvr, Auxi_Convert.ToRectangleF(strs, 0), Auxi_Convert.ToRectRange(strs, 4),
				                            Convert.ToDouble(strs[8]), Convert.ToDouble(strs[9]));
			}
			catch
			{
				return null;
			}
		}
	}
}

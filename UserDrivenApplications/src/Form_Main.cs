using System;
using System.Drawing;
using System.Windows.Forms;

using MoveGraphLibrary;

namespace UserDrivenApplications
{
	/// <summary>
	/// The main form: one button for each demonstration.
	/// </summary>
	public class Form_Main : Form
	{
		/// <summary>
		/// Registry key (under HKEY_CURRENT_USER, ends with a backslash) under which every form of the program saves its view;
		/// the same key as Auxi_DLL_Internal.PathDefinedByExecutable (), under which several forms restore it.
		/// </summary>
		public static string strRegKey = Auxi_DLL_Internal.PathDefinedByExecutable ();

		FlowLayoutPanel panel = new FlowLayoutPanel ();

		// -------------------------------------------------
		public Form_Main ()
		{
			Text = "User-driven applications";
			ClientSize = new Size (300, 452);
			panel.Dock = DockStyle.Fill;
			panel.FlowDirection = FlowDirection.TopDown;
			panel.Padding = new Padding (12);
			Controls.Add (panel);
			AddDemo ("Solitary controls", () => new Form_Control_Solitary ());
			AddDemo ("Plane mirrors", () => new Form_Mirrors_Plane ());
			AddDemo ("Concave mirror", () => new Form_Mirror_Concave ());
			AddDemo ("Image in double convex lens", () => new Form_Lens_DoubleConvex_Image ());
			AddDemo ("Ray through glass", () => new Form_AirGlass ());
			AddDemo ("Dispersion in droplet", () => new Form_Droplet_Dispersion ());
			AddDemo ("Three connected buses", () => new Form_ConnectedBuses_Three ());
			AddDemo ("Connected buses (summary)", () => new Form_ConnectedBuses_Summary ());
			AddDemo ("Person with connected bus", () => new Form_PersonPlusBus ());
			AddDemo ("Shapes", () => new Form_Shapes ());
			AddDemo ("Lenses and mirrors", () => new Form_LensesAndMirrors ());
		}
		// -------------------------------------------------        AddDemo
		private void AddDemo (string text, Func<Form> create)
		{
			Button btn = new Button ();
			btn.Text = text;
			btn.Size = new Size (260, 30);
			btn.Click += delegate { create ().Show (); };
			panel.Controls.Add (btn);
		}
	}
}

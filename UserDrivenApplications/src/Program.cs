using System;
using System.Windows.Forms;

namespace UserDrivenApplications
{
	static class Program
	{
		/// <summary>
		/// The main entry point of the program: it opens Form_Main, from which every demonstration starts.
		/// </summary>
		[STAThread]
		static void Main ()
		{
			Application.EnableVisualStyles ();
			Application.SetCompatibleTextRenderingDefault (false);
			Application.Run (new Form_Main ());
		}
	}
}

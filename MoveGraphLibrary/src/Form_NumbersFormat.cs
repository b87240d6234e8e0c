using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
	/// <summary>
	/// Modal choice of a number format. The list holds Auxi_Convert.valueformats in its order, each
	/// with a sample number; SelectedIndex is the chosen index into that array, or -1 when the
	/// dialog is closed without a choice.
	/// </summary>
	public class Form_NumbersFormat : Form
	{
		private ListBox list = new ListBox();
		private int iSelected = -1;
		private static double sample = 1234.5678;

		public Form_NumbersFormat(string currentFormat)
		{
			Text = "Numbers format";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			list.Bounds = new Rectangle(8, 8, 200, 16 * Auxi_Convert.valueformats.Length + 8);
			foreach (string fmt in Auxi_Convert.valueformats)
			{
				list.Items.Add(fmt + "    " + sample.ToString(fmt));
			}
			list.SelectedIndex = Array.IndexOf(Auxi_Convert.valueformats, currentFormat);
			list.DoubleClick += delegate { if (list.SelectedIndex >= 0) Accept(); };

			Button btnOK = new Button();
			btnOK.Text = "OK";
			btnOK.Bounds = new Rectangle(list.Left, list.Bottom + 8, 96, 24);
			btnOK.Click += delegate { if (list.SelectedIndex >= 0) Accept(); };
			Button btnCancel = new Button();
			btnCancel.Text = "Cancel";
			btnCancel.Bounds = new Rectangle(list.Right - 96, btnOK.Top, 96, 24);
			btnCancel.DialogResult = DialogResult.Cancel;

			Controls.AddRange(new Control[] { list, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(list.Right + 8, btnOK.Bottom + 8);
		}

		private void Accept()
		{
			iSelected = list.SelectedIndex;
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Index into Auxi_Convert.valueformats, or -1 if nothing was chosen.
		/// </summary>
		public int SelectedIndex
		{
			get { return iSelected; }
		}
	}
}

/*
 * Lets the user select several saved view names of Form_Mirrors_Plane and delete them. Each
 * deleted name leaves the caller's list, the list box and the registry. The constructor fills the
 * list box from the shared list, and the Delete handler acts on whatever is selected. The Close
 * button, which the Escape key also triggers, ends the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

namespace UserDrivenApplications
{
    /// <summary>
    /// Modal dialog to delete names of saved views of Form_Mirrors_Plane. A deleted name is removed
    /// from the list passed in (the caller keeps using that list) together with its stored view.
    /// </summary>
    public class Form_Mirrors_DeleteViewName : Form
    {
        /// <summary>
        /// The caller's own list, not a copy, so the caller sees every removal after the dialog
        /// closes.
        /// </summary>
        private List<string> m_names;
        private ListBox listNames;
        private Button btnDelete, btnClose;

        public Form_Mirrors_DeleteViewName(List<string> names)
        {
            m_names = names;
            Text = "Delete view names";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowIcon = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 240);

            listNames = new ListBox { Bounds = new Rectangle(12, 12, 236, 180), SelectionMode = SelectionMode.MultiExtended };
            listNames.Items.AddRange(m_names.ToArray());
            btnDelete = new Button { Text = "Delete", Bounds = new Rectangle(92, 204, 75, 26) };
            btnDelete.Click += Click_btnDelete;
            btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Bounds = new Rectangle(173, 204, 75, 26) };
            CancelButton = btnClose;
            Controls.AddRange(new Control[] { listNames, btnDelete, btnClose });
        }

        private void Click_btnDelete(object sender, EventArgs e)
        {
            // The selected names are copied first, because removing items from the list box would
            // change SelectedItems while it was still being enumerated.
            List<string> selected = new List<string>();
            foreach (object item in listNames.SelectedItems)
                selected.Add((string)item);
            foreach (string name in selected)
            {
                m_names.Remove(name);
                listNames.Items.Remove(name);
                try
                {
                    // With false as the second argument, a view key that is already gone raises no
                    // error; any other failure is ignored, and the name stays removed from both
                    // lists.
                    Registry.CurrentUser.DeleteSubKeyTree(Form_Main.strRegKey + Form_Mirrors_Plane.strAddRegKey + "\\View_" + name, false);
                }
                catch { }
            }
        }
    }
}

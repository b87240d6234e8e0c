using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// FontDialog with a caption of its own: the hook procedure writes Title into the dialog
    /// window once, on its first call.
    /// </summary>
    public class FontDialogWithTitle : FontDialog
    {
        string caption = string.Empty;

        bool captionShown;

        [DllImport("user32.dll", EntryPoint = "SetWindowText")]
        static extern bool SetWindowText(IntPtr hWnd, string lpString);

        public string Title
        {
            get { return caption; }
            set
            {
                // Null is ignored. A new caption is written at the next hook call.
                if (value != null && value != caption)
                {
                    caption = value;
                    captionShown = false;
                }
            }
        }

        protected override IntPtr HookProc(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            if (!captionShown)
            {
                SetWindowText(hWnd, caption);
                captionShown = true;
            }
            return base.HookProc(hWnd, msg, wparam, lparam);
        }
    }
}

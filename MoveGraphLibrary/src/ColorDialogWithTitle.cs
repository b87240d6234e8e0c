/*
 * Shows the standard color dialog with a caption chosen by the caller. Setting Title stores the
 * text and clears a flag. The next message that reaches HookProc writes the text to the dialog
 * window once, through the Win32 SetWindowText call.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    public class ColorDialogWithTitle : ColorDialog
    {
        string title = string.Empty;

        bool titleSet;

        [DllImport("user32.dll", EntryPoint = "SetWindowText")]
        static extern bool SetWindowText(IntPtr hWnd, string lpString);

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                // A null or unchanged title is ignored, so the caption is not written again for
                // nothing.
                if (value != null && value != title)
                {
                    title = value;
                    titleSet = false;
                }
            }
        }

        protected override IntPtr HookProc(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
        {
            if (!titleSet)
            {
                SetWindowText(hWnd, title);
                titleSet = true;
            }

            return base.HookProc(hWnd, msg, wparam, lparam);
        }
    }
}

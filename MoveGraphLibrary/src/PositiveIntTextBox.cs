using System;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// A TextBox that accepts only digits (and Backspace). Callers convert its text with
    /// Convert.ToInt32 and treat an empty text as 0; ShortcutsEnabled = false blocks pasting.
    /// </summary>
    public class PositiveIntTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TaltaDex
{
    public class InputBoxResult
    {
        public DialogResult ReturnCode;
        public string Text;
    }

    /// <summary>
    /// A small dialog that asks one line of text. Without enableCancel there is no Cancel button,
    /// but closing the window still declines (ReturnCode Cancel).
    /// </summary>
    public class InputBox : DialogForm
    {
        private InputBox(string title)
            : base(title, 380, 115)
        {
            TopMost = true;
        }

        public static InputBoxResult Show(string prompt, string title, string defaultText, bool enableCancel)
        {
            using (InputBox form = new InputBox(title))
            {
                Label label = new Label() { Text = prompt, Left = 10, Top = 10, Width = 360, Height = 36 };
                TextBox textBox = new TextBox() { Text = defaultText, Left = 10, Top = 50, Width = 360 };
                Button okButton = new Button() { Text = "تأیید", Left = 214, Top = 80, Width = 75, DialogResult = DialogResult.OK };
                Button cancelButton = new Button() { Text = "انصراف", Left = 295, Top = 80, Width = 75, DialogResult = DialogResult.Cancel, Visible = enableCancel };
                form.Controls.AddRange(new Control[] { label, textBox, okButton, cancelButton });
                form.AcceptButton = okButton;
                if (enableCancel)
                    form.CancelButton = cancelButton;
                DialogResult returnCode = form.ShowDialog();
                return new InputBoxResult() { ReturnCode = returnCode, Text = textBox.Text };
            }
        }

        /// <summary>
        /// Asks a Persian (solar hijri) date as text yyyy/MM/dd; the caller parses it.
        /// </summary>
        public static InputBoxResult ShowGetDate(string prompt, string title, string defaultText, bool enableCancel)
        {
            return Show(prompt + " (yyyy/MM/dd)", title, defaultText, enableCancel);
        }
    }
}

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

    public class InputBox
    {
        public static InputBoxResult Show(string prompt, string title, string defaultText, bool enableCancel)
        {
            throw new NotImplementedException("issue 3");
        }

        public static InputBoxResult ShowGetDate(string prompt, string title, string defaultText, bool enableCancel)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    public static class InputBox
    {
        public static DialogResult ShowDialog(string title, string prompt, string defaultValue, out string value) { throw new NotImplementedException("issue 8"); }
        public static DialogResult ShowDialog(string title, string prompt, out string value) { throw new NotImplementedException("issue 6"); }
    }
}

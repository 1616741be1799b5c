// Stand-in for the maker's shared library's control helper: runs an action on a control's UI thread.
using System;
using System.Windows.Forms;

namespace LORDotNetShared
{
    public static class ControlExtensions
    {
        public static void SafeInvoke<T>(this T control, Action<T> action) where T : Control
        {
            if (control.IsDisposed)
            {
                return;
            }
            if (control.InvokeRequired)
            {
                control.BeginInvoke(action, control);
            }
            else
            {
                action(control);
            }
        }
    }
}

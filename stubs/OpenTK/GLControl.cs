// Stand-in for OpenTK.GLControl (a separate assembly that no registry serves): a UserControl with a GL context.
using System;
using System.Windows.Forms;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        public bool VSync { get; set; }

        public void MakeCurrent()
        {
            throw new NotImplementedException("issue 5");
        }

        public void SwapBuffers()
        {
            throw new NotImplementedException("issue 5");
        }
    }
}

// Stand-in for OpenTK.GLControl (a separate assembly that no registry serves): a UserControl with a real
// GL context made through OpenTK's public API. Under Mono on X11 the window information comes from
// Mono's own X11 connection (XplatUIX11's DisplayHandle, ScreenNo and RootWindow).
using System;
using System.Reflection;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        private IGraphicsContext context;
        private IWindowInfo windowInfo;
        private bool resizeSuppressed;
        private bool repaintAfterResize;

        public GLControl()
        {
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = false;
        }

        public bool VSync { get; set; }

        public void MakeCurrent()
        {
            if (context == null)
            {
                CreateControl();
            }
            context.MakeCurrent(windowInfo);
        }

        public void SwapBuffers()
        {
            context.SwapBuffers();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            windowInfo = CreateWindowInfo(Handle);
            context = new GraphicsContext(GraphicsMode.Default, windowInfo);
            context.MakeCurrent(windowInfo);
            ((IGraphicsContextInternal)context).LoadAll();
            context.SwapInterval = VSync ? 1 : 0;

            base.OnHandleCreated(e);

            if (resizeSuppressed)
            {
                resizeSuppressed = false;
                OnResize(EventArgs.Empty);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (context != null)
            {
                context.Dispose();
                context = null;
            }
            if (windowInfo != null)
            {
                windowInfo.Dispose();
                windowInfo = null;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // no Resize for the form's code to handle before there is a context to set the viewport of
            if (context == null)
            {
                resizeSuppressed = true;
                return;
            }
            context.Update(windowInfo);
            repaintAfterResize = true;
            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Mesa's software GL under X draws the first frame after a resize at the old window size: draw once more
            if (repaintAfterResize)
            {
                repaintAfterResize = false;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        private static IWindowInfo CreateWindowInfo(IntPtr handle)
        {
            Type xplatX11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            const BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            IntPtr display = (IntPtr)xplatX11.GetField("DisplayHandle", flags).GetValue(null);
            int screen = (int)xplatX11.GetField("ScreenNo", flags).GetValue(null);
            IntPtr rootWindow = (IntPtr)xplatX11.GetField("RootWindow", flags).GetValue(null);
            return Utilities.CreateX11WindowInfo(display, screen, handle, rootWindow, IntPtr.Zero);
        }
    }
}

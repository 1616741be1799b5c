using System;
using System.Drawing;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVoControls
{
    public class PE_Timeline_Control : UserControl
    {
        public int Pixel2Centisecond(int pixel) { throw new NotImplementedException("issue 6"); }
        public int Centisecond2Pixel(int centisecond) { throw new NotImplementedException("issue 6"); }
        public void VisibleTickRange(out int first, out int last) { throw new NotImplementedException("issue 6"); }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVoControls
{
    public class PE_GroupBox : GroupBox
    {
        public Color BorderColor { get; set; }
    }
}

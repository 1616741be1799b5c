using System;
using System.Drawing;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVoControls
{
    public class PE_EffectSettings_Control : UserControl
    {
        public rgbEffectsClass EffectGenerator { get; set; }
        public void UpdateUI() { throw new NotImplementedException("issue 8"); }
        public bool IsNone { get { throw new NotImplementedException("issue 8"); } }
    }
}

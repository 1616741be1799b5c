using System;
using System.Windows.Forms;

namespace SelroVo
{
    public partial class PE_SequenceTab_Control : UserControl
    {
        public void ShowDesignView() { throw new NotImplementedException("issue 9"); }
        public void ChangePreview() { throw new NotImplementedException("issue 9"); }
    }
}

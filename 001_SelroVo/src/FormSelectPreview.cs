using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    public class FormSelectPreview : Form
    {
        public string SelectedName { get { throw new NotImplementedException("issue 9"); } }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    public class FormCalcIntensityWait : Form
    {
        public List<SequencePropPE> MigrationList { get; set; }
        public List<SequencePropPE> RemovalList { get; set; }
        public string LastErrorMessage { get; private set; }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    public class FormSEChannelMigration : Form
    {
        public void SetSequence(SequenceClass seq) { throw new NotImplementedException("issue 10"); }
        public List<SequencePropPE> GetCheckedSeqProps() { throw new NotImplementedException("issue 10"); }
    }
}

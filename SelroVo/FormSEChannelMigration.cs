using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    /// <summary>Migration tool "Import from Sequence Editor": the Pixel Editor props whose channels hold Sequence Editor data, to copy that data into the Pixel Editor</summary>
    public partial class FormSEChannelMigration : Form
    {
        public FormSEChannelMigration()
        {
            InitializeComponent();
        }

        /// <summary>Lists the Pixel Editor props whose channels hold Sequence Editor effects</summary>
        public void SetSequence(SequenceClass seq)
        {
            listViewProps.Items.Clear();
            // Only Pixel Editor entries bound to a single PropClass are listed, since
            // GetSEMatchingCount takes a PropClass; groups are skipped.
            foreach (SequencePropPE seqprop in seq.SeqPropList.OfType<SequencePropPE>().Where(sp => sp.PropOrGroup is PropClass))
            {
                int matchCount, eventCount;
                seq.GetSEMatchingCount((PropClass)seqprop.PropOrGroup, out matchCount, out eventCount);
                // Props without effects are left out, so an empty list means nothing to migrate.
                if (eventCount > 0)
                {
                    ListViewItem item = new ListViewItem(new string[] { seqprop.PropName, matchCount.ToString(), eventCount.ToString() });
                    // GetCheckedSeqProps casts this Tag back.
                    item.Tag = seqprop;
                    listViewProps.Items.Add(item);
                }
            }
        }

        public List<SequencePropPE> GetCheckedSeqProps()
        {
            // Checked items come back in list order; with none checked the list is empty.
            return listViewProps.CheckedItems.Cast<ListViewItem>().Select(item => (SequencePropPE)item.Tag).ToList();
        }
    }
}

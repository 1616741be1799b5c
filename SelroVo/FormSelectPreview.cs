/*
 * Dialog that lists the names from SharedObjects.previews and returns the chosen one. OK stays
 * disabled until an item is selected, and a double-click on a selected item closes the dialog with
 * OK.
 */
using System;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    public partial class FormSelectPreview : Form
    {
        public FormSelectPreview()
        {
            InitializeComponent();
            listBoxPreviews.Items.AddRange(SharedObjects.previews.NameList().ToArray());
        }

        public string SelectedName
        {
            // Null when nothing is selected, so read it only after an OK result.
            get { return (string)listBoxPreviews.SelectedItem; }
        }

        private void listBoxPreviews_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = (listBoxPreviews.SelectedIndex >= 0);
        }

        private void listBoxPreviews_DoubleClick(object sender, EventArgs e)
        {
            if (listBoxPreviews.SelectedIndex >= 0)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}

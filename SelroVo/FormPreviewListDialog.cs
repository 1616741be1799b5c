/*
 * Manages the shared collection SharedObjects.previews. The list shows every preview, and Add,
 * Rename and Delete change the collection and then rebuild the list from it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    public partial class FormPreviewListDialog : Form
    {
        public FormPreviewListDialog()
        {
            InitializeComponent();
            LoadList();
        }

        private void LoadList()
        {
            listBoxPreviews.Items.Clear();
            // Rebuilding drops the selection, so callers that want an entry selected set it
            // afterwards.
            listBoxPreviews.Items.AddRange(SharedObjects.previews.ObjecList().ToArray());
            EnableButtons();
        }

        private void EnableButtons()
        {
            // Rename and Delete act on the selected preview, so both are enabled only while one is
            // selected.
            buttonRename.Enabled = buttonDelete.Enabled = (listBoxPreviews.SelectedIndex >= 0);
        }

        private void listBoxPreviews_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableButtons();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            string name;
            if (!InputBox.AskName("Add Preview", "Enter preview name:", "New preview", SharedObjects.previews, null, out name))
            {
                return;
            }
            PreviewClass preview = new PreviewClass { Name = name };
            // A new preview is initialized before it joins the shared collection.
            preview.Init();
            SharedObjects.previews.Add(preview);
            LoadList();
            listBoxPreviews.SelectedItem = preview;
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            PreviewClass preview = (PreviewClass)listBoxPreviews.SelectedItem;
            string name;
            if (!InputBox.AskName("Rename Preview", "Enter preview name:", preview.Name, SharedObjects.previews, preview, out name))
            {
                return;
            }
            preview.Name = name;
            // The list is rebuilt so the new name is shown, then the renamed preview is selected
            // again.
            LoadList();
            listBoxPreviews.SelectedItem = preview;
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            PreviewClass preview = (PreviewClass)listBoxPreviews.SelectedItem;
            if (!InputBox.ConfirmDelete("Preview", preview.Name))
            {
                return;
            }
            SharedObjects.previews.Remove(preview);
            // After the rebuild nothing is selected, which disables Rename and Delete.
            LoadList();
        }
    }
}

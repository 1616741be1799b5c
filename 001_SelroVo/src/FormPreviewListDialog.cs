using System;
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
            foreach (PreviewClass preview in SharedObjects.previews.ObjecList())
            {
                listBoxPreviews.Items.Add(preview);
            }
            EnableButtons();
        }

        private void EnableButtons()
        {
            buttonRename.Enabled = buttonDelete.Enabled = (listBoxPreviews.SelectedIndex >= 0);
        }

        private bool AskName(string title, PreviewClass current, out string name)
        {
            if (InputBox.ShowDialog(title, "Enter preview name:", (current != null) ? current.Name : "New preview", out name) != DialogResult.OK)
            {
                return false;
            }
            name = name.Trim();
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            PreviewClass existing = SharedObjects.previews.FindByName(name);
            if (existing != null && existing != current)
            {
                MessageBox.Show("That name is already in use.", title);
                return false;
            }
            return true;
        }

        private void listBoxPreviews_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableButtons();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            string name;
            if (!AskName("Add Preview", null, out name))
            {
                return;
            }
            PreviewClass preview = new PreviewClass { Name = name };
            preview.Init();
            SharedObjects.previews.Add(preview);
            LoadList();
            listBoxPreviews.SelectedItem = preview;
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            PreviewClass preview = (PreviewClass)listBoxPreviews.SelectedItem;
            string name;
            if (!AskName("Rename Preview", preview, out name))
            {
                return;
            }
            preview.Name = name;
            LoadList();
            listBoxPreviews.SelectedItem = preview;
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            PreviewClass preview = (PreviewClass)listBoxPreviews.SelectedItem;
            if (MessageBox.Show("Delete the preview \"" + preview.Name + "\"?", "Delete Preview", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            SharedObjects.previews.Remove(preview);
            LoadList();
        }
    }
}

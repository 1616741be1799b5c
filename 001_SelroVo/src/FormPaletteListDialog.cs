using System;
using System.Windows.Forms;
using FenbeVio;
using ZenteTro;

namespace SelroVo
{
    public partial class FormPaletteListDialog : Form
    {
        public FormPaletteListDialog()
        {
            InitializeComponent();
            LoadList();
        }

        private void LoadList()
        {
            listBoxPalettes.Items.Clear();
            foreach (PaletteClass palette in SharedObjects.palettes.ObjecList())
            {
                listBoxPalettes.Items.Add(palette);
            }
            EnableButtons();
        }

        private void EnableButtons()
        {
            buttonRename.Enabled = buttonDelete.Enabled = (listBoxPalettes.SelectedIndex >= 0);
        }

        private void listBoxPalettes_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableButtons();
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            PaletteClass palette = (PaletteClass)listBoxPalettes.SelectedItem;
            string name;
            if (InputBox.ShowDialog("Rename Palette", "Enter palette name:", palette.Name, out name) != DialogResult.OK)
            {
                return;
            }
            name = name.Trim();
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            PaletteClass existing = SharedObjects.palettes.FindByName(name);
            if (existing != null && existing != palette)
            {
                MessageBox.Show("That name is already in use.", "Rename Palette");
                return;
            }
            palette.Name = name;
            LoadList();
            listBoxPalettes.SelectedItem = palette;
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            PaletteClass palette = (PaletteClass)listBoxPalettes.SelectedItem;
            if (MessageBox.Show("Delete the palette \"" + palette.Name + "\"?", "Delete Palette", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            SharedObjects.palettes.Remove(palette);
            LoadList();
        }
    }
}

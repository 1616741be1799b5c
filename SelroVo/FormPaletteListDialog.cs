/*
 * Lists the saved palettes in SharedObjects.palettes and lets the user rename or delete the
 * selected one. After each change the list is rebuilt from the collection, and the buttons are
 * enabled only while an item is selected.
 */
using System;
using System.Linq;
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
            listBoxPalettes.Items.AddRange(SharedObjects.palettes.ObjecList().ToArray());
            EnableButtons();
        }

        private void EnableButtons()
        {
            // Rename and Delete cast SelectedItem without checking it, so they must stay disabled
            // while nothing is selected.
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
            if (!InputBox.AskName("Rename Palette", "Enter palette name:", palette.Name, SharedObjects.palettes, palette, out name))
            {
                return;
            }
            palette.Name = name;
            LoadList();
            // LoadList clears the selection, so the renamed palette is selected again here.
            listBoxPalettes.SelectedItem = palette;
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            PaletteClass palette = (PaletteClass)listBoxPalettes.SelectedItem;
            if (!InputBox.ConfirmDelete("Palette", palette.Name))
            {
                return;
            }
            SharedObjects.palettes.Remove(palette);
            // The list is rebuilt with nothing selected, which disables both buttons.
            LoadList();
        }
    }
}

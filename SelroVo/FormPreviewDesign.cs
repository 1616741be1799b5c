/*
 * Edits one preview in place. The list boxes show its props and groups, the entry picked last goes
 * into the property grid, and a checklist sets the props of the selected group. Each edit changes
 * m_preview's collections or objects directly and sets m_changed, so edits are not staged
 * anywhere. Adding or deleting an entry rebuilds the affected list and reselects through LoadProps
 * or LoadGroups. Closing rebuilds the preview only when something changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    /// <summary>
    /// Design view of a preview: its props and groups, edited in a property grid, and its background image.
    /// Closing it rebuilds the props (PreviewClass.Init), which tells the sequences using the preview (PropsChanged).
    /// </summary>
    public partial class FormPreviewDesign : Form
    {
        private readonly PreviewClass m_preview;
        /// <summary>
        /// Set by every edit, including a background change; FormClosed calls m_preview.Init only
        /// when it is true.
        /// </summary>
        private bool m_changed;
        /// <summary>
        /// True while LoadMembers fills the checklist, so the ItemCheck events raised by adding
        /// checked items do not rewrite the group.
        /// </summary>
        private bool m_loadingMembers;

        public FormPreviewDesign(PreviewClass preview)
        {
            InitializeComponent();
            m_preview = preview;
            Text = "Preview Design - " + preview.Name;
            labelBackground.Text = preview.BackgroundFile;
            // Passing null leaves both lists without a selection, so the property grid starts
            // empty and both Delete buttons start disabled.
            LoadProps(null);
            LoadGroups(null);
        }

        private void LoadProps(PropClass selected)
        {
            listBoxProps.Items.Clear();
            listBoxProps.Items.AddRange(m_preview.props.ObjecList().ToArray());
            // Setting the selection raises SelectedIndexChanged, which puts a newly added prop
            // into the property grid; null leaves nothing selected.
            listBoxProps.SelectedItem = selected;
            EnableButtons();
        }

        private void LoadGroups(PropGroup selected)
        {
            listBoxGroups.Items.Clear();
            listBoxGroups.Items.AddRange(m_preview.propGroups.ObjecList().ToArray());
            listBoxGroups.SelectedItem = selected;
            EnableButtons();
        }

        private void LoadMembers(PropGroup group)
        {
            m_loadingMembers = true;
            checkedListBoxMembers.Items.Clear();
            foreach (PropClass prop in m_preview.props.ObjecList())
            {
                // Every prop of the preview is listed, checked where the group already contains
                // it, so unchecking one removes it from the group.
                checkedListBoxMembers.Items.Add(prop, group.Contains(prop));
            }
            m_loadingMembers = false;
        }

        private void EnableButtons()
        {
            buttonDeleteProp.Enabled = (listBoxProps.SelectedIndex >= 0);
            buttonDeleteGroup.Enabled = (listBoxGroups.SelectedIndex >= 0);
            // The member checklist is shown only while a group is selected;
            // checkedListBoxMembers_ItemCheck casts listBoxGroups.SelectedItem and relies on this.
            labelMembers.Visible = checkedListBoxMembers.Visible = (listBoxGroups.SelectedIndex >= 0);
        }

        private static string NewName(string prefix, Func<string, bool> inUse)
        {
            int n = 1;
            // Counts up from 1 and takes the first free number: with "Prop 1" and "Prop 3" in use,
            // the result is "Prop 2".
            while (inUse(prefix + " " + n))
            {
                n++;
            }
            return prefix + " " + n;
        }

        private void listBoxProps_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The grid check keeps a reselect of the entry already shown from clearing the other
            // list again; clearing raises that list's SelectedIndexChanged, which with no
            // selection only updates the buttons.
            if (listBoxProps.SelectedIndex >= 0 && propertyGrid.SelectedObject != listBoxProps.SelectedItem)
            {
                listBoxGroups.ClearSelected();
                propertyGrid.SelectedObject = listBoxProps.SelectedItem;
            }
            EnableButtons();
        }

        private void listBoxGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxGroups.SelectedIndex >= 0 && propertyGrid.SelectedObject != listBoxGroups.SelectedItem)
            {
                listBoxProps.ClearSelected();
                propertyGrid.SelectedObject = listBoxGroups.SelectedItem;
                // The checklist is rebuilt for each newly shown group so its checks match that
                // group.
                LoadMembers((PropGroup)listBoxGroups.SelectedItem);
            }
            EnableButtons();
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            m_changed = true;
            if (listBoxProps.SelectedIndex >= 0)
            {
                // Storing the same object again makes the list box redraw that entry, so a changed
                // Name shows at once.
                listBoxProps.Items[listBoxProps.SelectedIndex] = listBoxProps.SelectedItem;
            }
            if (listBoxGroups.SelectedIndex >= 0)
            {
                listBoxGroups.Items[listBoxGroups.SelectedIndex] = listBoxGroups.SelectedItem;
            }
        }

        private void checkedListBoxMembers_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (m_loadingMembers)
            {
                return;
            }
            List<PropClass> members = new List<PropClass>();
            for (int idx = 0; idx < checkedListBoxMembers.Items.Count; idx++)
            {
                // ItemCheck fires before the check state changes, so the clicked item takes its
                // state from e.NewValue while all the others are read from the list.
                bool isChecked = (idx == e.Index) ? (e.NewValue == CheckState.Checked) : checkedListBoxMembers.GetItemChecked(idx);
                if (isChecked)
                {
                    members.Add((PropClass)checkedListBoxMembers.Items[idx]);
                }
            }
            ((PropGroup)listBoxGroups.SelectedItem).UpdateProps(members);
            // The grid is refreshed because the group it shows has just had its props replaced.
            propertyGrid.Refresh();
            m_changed = true;
        }

        private void buttonAddProp_Click(object sender, EventArgs e)
        {
            // The name is the first "Prop n" that props.FindByName does not find; Init runs before
            // the prop joins the preview.
            PropClass prop = new PropClass { Name = NewName("Prop", name => m_preview.props.FindByName(name) != null) };
            prop.Init();
            m_preview.props.Add(prop);
            m_changed = true;
            LoadProps(prop);
        }

        private void buttonDeleteProp_Click(object sender, EventArgs e)
        {
            PropClass prop = (PropClass)listBoxProps.SelectedItem;
            if (!InputBox.ConfirmDelete("Prop", prop.Name))
            {
                return;
            }
            // The prop is taken out of each group holding it before it leaves the preview; ToList
            // takes a snapshot so the loop does not enumerate a sequence that UpdateProps could
            // alter.
            foreach (PropGroup group in m_preview.GetParentGroups(prop).ToList())
            {
                group.UpdateProps(group.GetPropList().Where(p => p != prop).ToList());
            }
            m_preview.props.Remove(prop);
            // The grid may still show the deleted prop, so it is emptied.
            propertyGrid.SelectedObject = null;
            m_changed = true;
            LoadProps(null);
        }

        private void buttonAddGroup_Click(object sender, EventArgs e)
        {
            PropGroup group = new PropGroup { Name = NewName("Group", name => m_preview.propGroups.FindByName(name) != null) };
            m_preview.propGroups.Add(group);
            m_changed = true;
            LoadGroups(group);
        }

        private void buttonDeleteGroup_Click(object sender, EventArgs e)
        {
            PropGroup group = (PropGroup)listBoxGroups.SelectedItem;
            if (!InputBox.ConfirmDelete("Group", group.Name))
            {
                return;
            }
            // Only the group is removed; its props stay in the preview.
            m_preview.propGroups.Remove(group);
            propertyGrid.SelectedObject = null;
            m_changed = true;
            LoadGroups(null);
        }

        private void buttonBackground_Click(object sender, EventArgs e)
        {
            // made on click: Mono writes its file dialog settings when one is made
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*";
                openFileDialog.Title = "Background Image";
                if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    // The picture is opened only to read its size: 1920 x 1080 gives an
                    // AspectRatio of about 1.78. Disposing it at once releases the file, which
                    // Image.FromFile otherwise holds open.
                    using (Image image = Image.FromFile(openFileDialog.FileName))
                    {
                        m_preview.AspectRatio = (double)image.Width / image.Height;
                    }
                }
                catch (Exception)
                {
                    // For a file that cannot be read, BackgroundFile and m_changed stay as they
                    // were.
                    MessageBox.Show(this, openFileDialog.FileName + " is not an image that can be read.", "Background Image");
                    return;
                }
                m_preview.BackgroundFile = openFileDialog.FileName;
            }
            labelBackground.Text = m_preview.BackgroundFile;
            m_changed = true;
        }

        private void FormPreviewDesign_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_changed)
            {
                // Opening and closing without any edit leaves the preview as it was.
                m_preview.Init();
            }
        }
    }
}

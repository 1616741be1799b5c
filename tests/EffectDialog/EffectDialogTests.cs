/*
 * Drives the effect generator dialog only through controls it finds by name, the way a user would.
 * The first test saves a palette, picks an effect and its parameters, and then checks the dialog's
 * effect string two ways: parsed back by the mixer, and rendered. The second test saves a
 * favourite to a settings file in a temporary folder, reloads the file, and loads the favourite
 * back into the dialog. AnswerInputBox must be armed before any click that opens a modal input
 * box. Both tests change the static SharedObjects state, and the xUnit collection keeps them from
 * running in parallel with other tests in that collection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenbeVio;
using SelroVo;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.EffectDialog
{
    /// <summary>
    /// The effect generator dialog (FormEffectSettings) as the program creates it, used through its controls.
    /// </summary>
    [Collection("SharedObjects")]
    public class EffectDialogTests
    {
        private static Control Find(Control root, string name)
        {
            // Single throws when the name is missing or is used by more than one control, so a
            // renamed control fails loudly.
            return root.Controls.Find(name, true).Single();
        }

        // the control next to the label of an effect parameter in an effect settings control
        private static Control Parm(Control effectSettings, string label)
        {
            // Parameter controls sit in a two-column table, with the label in column 0 and its
            // control in column 1 of the same row.
            var table = (TableLayoutPanel)Find(effectSettings, "tableLayoutPanelParms");
            var name = table.Controls.OfType<Label>().Single(l => l.Text == label);
            return table.GetControlFromPosition(1, table.GetRow(name));
        }

        // answers the next InputBox with the given title
        private static void AnswerInputBox(string title, string answer)
        {
            // PerformClick on the button that opens the input box does not return until the box
            // closes, so this timer has to be started beforehand; its Tick runs inside the modal
            // message loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Polls every 100 ms and simply returns until a window with this exact title is
                // open.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title);
                if (box == null)
                    return;
                // Stopping first makes the timer answer one box only, even if a later box has the
                // same title.
                timer.Stop();
                box.Controls.OfType<TextBox>().Single().Text = answer;
                ((Button)box.AcceptButton).PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void ChosenEffectAndParameterGiveTheEffectStringTheMixerRenders()
        {
            using (var dialog = new FormEffectSettings())
            {
                Control left = Find(dialog, "effectSettingsLeft");

                // the palette as first shown (red and green in use), saved by name, holds those colours
                dialog.Show();
                AnswerInputBox("Save palette", "Warm");
                ((Button)Find(left, "buttonSavePalette")).PerformClick();
                // The saved palette is removed again so that other tests do not see it in the
                // shared list.
                PaletteClass warm = SharedObjects.palettes.FindByName("Warm");
                SharedObjects.palettes.Remove(warm);
                // Only the prefix is compared, and it holds the three entries with their in-use
                // flags as first shown.
                Assert.StartsWith("FFFF0000,FFFF0000,1;FF00FF00,FF00FF00,1;FF0000FF,FF0000FF,0;", warm.Palette2String());

                ((ComboBox)Find(left, "comboBoxEffect")).SelectedItem = "bars";
                ((TrackBar)Parm(left, "Speed")).Value = 30;
                ((ComboBox)Parm(left, "Direction")).SelectedItem = "left";

                // The string is read after every control is set, so it reflects the chosen effect,
                // speed and direction.
                string effect = dialog.GetEffectString();

                var mixer = new rgbEffectsMixClass();
                // The mixer parses the dialog's string into its two layers.
                mixer.String2Parms(effect, 0, 100);
                rgbEffectsClass layer = mixer.EffectGenerators[(int)MixChannel.MixLeft];
                Assert.Equal("bars", layer.CurrentEffectName);
                // The dialog's Direction and Speed values end up as the first and last fields of
                // the layer's parameters.
                Assert.Equal("left|1|False|False|30", layer.CurrentEffectObj.Parms2String());
                Assert.True(mixer.EffectGenerators[(int)MixChannel.MixRight].IsNone());
                // Writing the parsed mixer back out must give the identical string.
                Assert.Equal(effect, mixer.Parms2String());

                // the palette shown (red and green in use) is the one rendered
                mixer.DoTick(0);
                // After one tick, the pixel at the origin must use one of the palette entries in
                // use, never the unused third entry.
                Color c = mixer.GetMixedColor(MixChannel.MixLeft, 0, 0);
                Assert.Contains(c.ToArgb(), new[] { Color.Red.ToArgb(), Color.Lime.ToArgb() });
            }
        }

        [Fact]
        public void FavouriteSurvivesSettingsSaveAndLoad()
        {
            // A GUID in the name gives each run its own folder, so no settings file is left over
            // from an earlier run.
            string folder = Path.Combine(Path.GetTempPath(), "pe-dlg-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                using (var dialog = new FormEffectSettings())
                {
                    // The file name and the dialog's collection are set before Load, so that Load
                    // reads this folder and fills this dialog's favourites.
                    SharedObjects.SharedXmlFileName = Path.Combine(folder, "settings.xml");
                    SharedObjects.AddCollection(dialog);
                    SharedObjects.Load();   // no settings file yet: the Favorites root

                    Control left = Find(dialog, "effectSettingsLeft");
                    var comboBoxEffect = (ComboBox)Find(left, "comboBoxEffect");
                    comboBoxEffect.SelectedItem = "meteors";
                    ((TrackBar)Parm(left, "Meteor Count")).Value = 42;
                    string effect = dialog.GetEffectString();

                    var tree = (TreeView)Find(dialog, "treeViewFav");
                    var toolStrip = (ToolStrip)Find(dialog, "toolStripFav");
                    // Selecting the root node makes the new favourite a child of it, which is
                    // where the reload looks for it.
                    tree.SelectedNode = tree.Nodes[0];
                    AnswerInputBox("Create new favorite", "My meteors");
                    toolStrip.Items["toolStripButtonSave"].PerformClick();

                    // The tree is emptied and the effect set to none between Save and Load, so
                    // whatever shows up afterwards came from the file.
                    SharedObjects.Save();
                    tree.Nodes.Clear();
                    comboBoxEffect.SelectedItem = "none";
                    SharedObjects.Load();

                    // Single also checks that the reload did not duplicate the favourite.
                    TreeNode favourite = tree.Nodes[0].Nodes.Cast<TreeNode>().Single();
                    Assert.Equal("My meteors", favourite.Text);
                    Assert.Equal(effect, favourite.Tag);

                    // double-click loads it into the dialog
                    tree.SelectedNode = favourite;
                    // OnDoubleClick is protected, so it is invoked by reflection to stand in for a
                    // real double-click.
                    typeof(TreeView).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { EventArgs.Empty });
                    Assert.Equal("meteors", comboBoxEffect.SelectedItem);
                    Assert.Equal("42", ((TrackBar)Parm(left, "Meteor Count")).Value.ToString());
                    Assert.Equal(effect, dialog.GetEffectString());
                }
            }
            finally
            {
                // Runs in finally, so the folder is removed even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }
    }
}

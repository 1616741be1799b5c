/*
 * Builds the sequence tab the way the program does for a newly opened sequence, then uses it
 * through simulated clicks on the grid and keys passed to ProcessKey. The constructor registers a
 * two-prop preview, writes an .lms file, binds the sequence to the preview and saves the .lpe
 * before building the tab in a shown window. Do runs each user action while a UI timer answers the
 * modal message boxes and input boxes it opens, recording each message in messages. Pump then lets
 * queued UI work finish. Private controls are reached by name through Controls.Find or reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OpenTK;
using SelroVo;
using SelroVoControls;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.SequenceTab
{
    /// <summary>
    /// The sequence tab as Form1 makes it for File > Open: a sequence the test writes, edited with the mouse on the grid
    /// and the keys Form1 passes on (ProcessKey), saved and read back.
    /// </summary>
    [Collection("SharedObjects")]
    public class SequenceTabTests : IDisposable
    {
        private const string White = "colorwash:FFFFFFFF,FFFFFFFF,1;0:full|full";
        private const string WhiteEffect = White + "#" + White + "#Left,0,0,Normal,0";

        // timing marks every second; 4 seconds long
        private const string Lms = @"<?xml version=""1.0"" encoding=""utf-8""?>
<sequence saveFileVersion=""14"">
  <channels />
  <timingGrids>
    <timingGrid saveID=""0"" name=""Seconds"" type=""freeform""><timing centisecond=""0"" /><timing centisecond=""100"" /><timing centisecond=""200"" /><timing centisecond=""300"" /></timingGrid>
  </timingGrids>
  <tracks><track totalCentiseconds=""400"" timingGrid=""0""><channels /></track></tracks>
</sequence>";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "pe-tab-" + Guid.NewGuid().ToString("N"));
        private readonly string lms;
        private readonly PreviewClass preview;
        private readonly Form host;
        private readonly PE_SequenceTab_Control tab;
        /// <summary>
        /// Each entry is a message box's title and text, "title: text", kept by Do.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        public SequenceTabTests()
        {
            Directory.CreateDirectory(folder);
            lms = Path.Combine(folder, "song.lms");
            File.WriteAllText(lms, Lms);

            preview = new PreviewClass { Name = "Tab" + Guid.NewGuid().ToString("N") };
            preview.props.Add(new PropClass { Name = "Line", NodesPerString = 4 });
            preview.props.Add(new PropClass { Name = "Arch", NodesPerString = 2, StartCircuit = 13 });
            SharedObjects.previews.Add(preview);
            preview.Init();

            // File > Open of a sequence with no .lpe, after the preview choice (Form1.openFile)
            SequenceClass seq = new SequenceClass(lms);
            // SetPreview takes the preview by name, which is unique thanks to the GUID suffix.
            seq.SetPreview(preview.Name);
            seq.SavePEFile();
            host = new Form { Width = 900, Height = 600 };
            GLControl glControl1 = new GLControl();
            GLControl glControl2 = new GLControl();
            host.Controls.Add(glControl1);
            host.Controls.Add(glControl2);
            tab = new PE_SequenceTab_Control(seq, new FormEffectSettings(), new FormPreviewPlay(), glControl1, glControl2);
            tab.Dock = DockStyle.Fill;
            host.Controls.Add(tab);
            host.Show();
            tab.Init();
            // Pumping lets the tab lay out before the first click is computed from item heights
            // and pixels.
            Pump();
        }

        public void Dispose()
        {
            host.Dispose();
            SharedObjects.previews.Remove(preview);
            Directory.Delete(folder, true);
        }

        private static void Pump()
        {
            // Ten rounds of DoEvents with 10 ms sleeps give about 100 ms for queued messages and
            // timers.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private T Find<T>(string name) where T : Control
        {
            // Single throws if the name is missing or used twice in the tab.
            return (T)tab.Controls.Find(name, true).Single();
        }

        private SeqEventCollectionBase Row(int row)
        {
            // The list box items are the event tracks themselves, in the order of the rows.
            return (SeqEventCollectionBase)Find<ListBox>("ListBoxProps").Items[row];
        }

        // a click with the Select tool on the cell of row at centisecond csec
        private void Click(int row, int csec)
        {
            GLControl grid = Find<GLControl>("glControlGrid");
            // The timeline maps the centisecond to a pixel, and the extra 2 pixels land inside the
            // cell rather than on its edge.
            int x = Find<PE_Timeline_Control>("timelineControl").Centisecond2Pixel(csec) + 2;
            // Grid rows are taken to line up with the list box items, so row × ItemHeight gives
            // the top of the row.
            int y = row * Find<ListBox>("ListBoxProps").ItemHeight + 2;
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            // The protected OnMouseDown and OnMouseUp are invoked directly, so the grid's handlers
            // run as if clicked at that point.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { e });
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { e });
        }

        private T Field<T>(string name)
        {
            return (T)typeof(PE_SequenceTab_Control).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);
        }

        // what the user does; message boxes it opens are answered and kept, an input box gets the answer
        private void Do(Action action, string answer = null)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // ToList takes a snapshot, because closing a box changes OpenForms during the
                // loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    // Message boxes are recognised by their type name, and msgbox_text is read
                    // only if that field exists.
                    if (box.GetType().Name == "MessageBoxForm")
                    {
                        FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        messages.Add(box.Text + ": " + (text == null ? string.Empty : text.GetValue(box)));
                        box.Close();
                    }
                    else if (answer != null && box.Controls.OfType<TextBox>().Any())
                    {
                        box.Controls.OfType<TextBox>().Single().Text = answer;
                        ((Button)box.AcceptButton).PerformClick();
                    }
                }
            };
            timer.Start();
            action();
            // The timer stops once the action returns, so later steps are not answered by it.
            timer.Stop();
            timer.Dispose();
            Pump();
        }

        // a key as Form1.ProcessCmdKey hands it on
        private void Key(Keys keys)
        {
            // ProcessKey must report the key as handled.
            Do(() => Assert.True(tab.ProcessKey(keys)));
        }

        private string[] Rows()
        {
            return Find<ListBox>("ListBoxProps").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        private static string Describe(IEnumerable<SeqEvent> events)
        {
            // Events with zero intensity at both ends are left out. The rest are shown as
            // "start-end:start-end" with W for WhiteEffect and ? for any other effect.
            return string.Join(" ", events.Where(ev => ev.StartIntensity > 0 || ev.EndIntensity > 0)
                                           .Select(ev => ev.Start + "-" + ev.End + ":" + ev.StartIntensity + "-" + ev.EndIntensity + (ev.Effect == WhiteEffect ? "W" : "?")));
        }

        [Fact]
        public void EffectAddedWithKeyCopiedPastedUndoneAndSaved()
        {
            Assert.Equal(new[] { "Line", "Arch" }, Rows());
            tab.SetCurrentEffect(null, WhiteEffect, 0);

            // the cell 1 s - 2 s of Line, widened by a cell to the right, set to 100 %
            Click(0, 150);
            Key(Keys.Right | Keys.Shift);
            Key(Keys.N);
            Assert.Empty(messages);
            // N adds the current effect at full intensity across the two cells, and no message box
            // opens.
            Assert.Equal("100-300:100-100W", Describe(Row(0).Events));
            Assert.True(tab.UnsavedChanges);

            // copied by cell and pasted on Arch from 2 s
            Key(Keys.C | Keys.Control);
            Click(1, 250);
            Key(Keys.V | Keys.Control);
            // The copied 100-300 selection lands on Arch from its 200 cell as one event per timing
            // cell. Its last cell ends at 400, the sequence's end.
            Assert.Equal("200-300:100-100W 300-400:100-100W", Describe(Row(1).Events));

            // the paste is one undo step
            Key(Keys.Z | Keys.Control);
            // Ctrl+Z removes both pasted events and leaves Line's event in place.
            Assert.Equal(string.Empty, Describe(Row(1).Events));
            Assert.Equal("100-300:100-100W", Describe(Row(0).Events));

            // Ctrl+S, and the .lpe read back
            Key(Keys.S | Keys.Control);
            Assert.False(tab.UnsavedChanges);
            using (SequenceClass saved = new SequenceClass(lms))
            {
                // The saved file is read by a separate SequenceClass, so the check uses what is on
                // disk rather than the tab's state.
                Assert.Equal(string.Empty, saved.Load());
                Assert.Equal(preview.id, saved.PreviewId);
                SequencePropBase line = saved.SeqPropList.Single(p => p.PropName == "Line");
                SequencePropBase arch = saved.SeqPropList.Single(p => p.PropName == "Arch");
                Assert.Equal("100-300:100-100W", Describe(line.GetEventTrack(0).Events));
                Assert.Equal(string.Empty, Describe(arch.GetEventTrack(0).Events));
            }
        }

        [Fact]
        public void AddingWithoutSelectionOrEffectSaysWhatIsMissing()
        {
            Key(Keys.N);
            Assert.Equal(new[] { "Error: Select one or more cells on the grid first." }, messages);

            // With a cell selected and no effect chosen, U gives the second message, and no event
            // is added.
            Click(0, 50);
            Key(Keys.U);
            Assert.Equal("Error: You must choose an effect first by clicking on the Effect button.", messages.Last());
            Assert.Equal(2, messages.Count);
            Assert.Equal(string.Empty, Describe(Row(0).Events));
            Assert.False(tab.UnsavedChanges);
        }

        [Fact]
        public void PropViewShowsItsPropsUntilItIsDeleted()
        {
            string lineId = preview.props.FindByName("Line").id;
            preview.propViews.SetView("LineOnly", new List<string> { lineId });
            ToolStripComboBox views = Field<ToolStripComboBox>("toolStripComboBoxPropView");
            // OnDropDown is protected, so it is invoked through reflection to fill the list as
            // opening the box would.
            MethodInfo openViews = typeof(ToolStripComboBox).GetMethod("OnDropDown", BindingFlags.NonPublic | BindingFlags.Instance);

            // the View box lists the preview's views when opened; a view shows its props only
            openViews.Invoke(views, new object[] { EventArgs.Empty });
            views.SelectedItem = "LineOnly";
            Assert.Equal(new[] { "Line" }, Rows());

            // Add View: the props shown under a new name, which is shown
            Do(Field<ToolStripMenuItem>("addViewToolStripMenuItem").PerformClick, "Copy");
            Assert.Equal("Copy", views.SelectedItem);
            Assert.Equal(new[] { "Line" }, Rows());
            Assert.Equal(new[] { lineId }, preview.props.ObjecList().Select(p => p.id).Where(id => preview.propViews.HasPropId("Copy", id)));

            // Delete View: the Default view with every prop; the deleted view is no longer listed nor saved
            Do(Field<ToolStripMenuItem>("deleteViewToolStripMenuItem").PerformClick);
            Assert.Equal("Default", views.SelectedItem);
            Assert.Equal(new[] { "Line", "Arch" }, Rows());
            openViews.Invoke(views, new object[] { EventArgs.Empty });
            // After the delete, only Default and LineOnly are listed.
            Assert.Equal(new[] { "Default", "LineOnly" }, views.Items.Cast<string>());
            Key(Keys.S | Keys.Control);
            string saved = File.ReadAllText(Path.ChangeExtension(lms, SequenceClass.PEFileExt));
            Assert.Contains("\"LineOnly\"", saved);
            Assert.DoesNotContain("\"Copy\"", saved);

            // The Default view is shown again at this point, and deleting it is refused with an
            // error.
            Do(Field<ToolStripMenuItem>("deleteViewToolStripMenuItem").PerformClick);
            // This is the only message, since none of the earlier steps opened a message box.
            Assert.Equal(new[] { "Error: Cannot delete the default prop view" }, messages);
        }
    }
}

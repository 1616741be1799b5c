/*
 * Drives the sequence tab's Preview Design and Assign Preview dialogs against a sequence written
 * to a fresh temp folder, with the shared settings file redirected into that folder. The
 * constructor writes the .lms file and a matching .lpe that names a preview registered in
 * SharedObjects.previews. OpenTab builds the tab inside a shown window, adds one event to each
 * prop and waits for the background intensity calculation. Each dialog is driven by a timer that
 * WhenShown queues before the call that shows the dialog, because that call blocks until the
 * dialog closes. Dispose unregisters the previews, restores the settings file name and deletes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OpenTK;
using SelroVo;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.Previews
{
    /// <summary>The sequence tab's Preview Design and Assign Preview on a small sequence in a temp folder, under Xvfb.</summary>
    [Collection("SharedObjects")]
    public class PreviewTests : IDisposable
    {
        /// <summary>
        /// WhiteEffect is the text that events are added with in OpenTab and compared against in
        /// the assertions.
        /// </summary>
        private const string White = "colorwash:FFFFFFFF,FFFFFFFF,1;0:full|full";
        private const string WhiteEffect = White + "#" + White + "#Left,0,0,Normal,0";
        /// <summary>
        /// The sequence has one channel, a fixed timing grid and a length of 300 centiseconds,
        /// which is enough for the one-second events OpenTab adds.
        /// </summary>
        private const string Lms = @"<?xml version=""1.0"" encoding=""utf-8""?>
<sequence saveFileVersion=""14"">
  <channels><channel name=""Flood"" deviceType=""LOR"" network=""0"" unit=""1"" circuit=""200"" savedIndex=""0"" /></channels>
  <timingGrids><timingGrid saveID=""0"" name=""Fixed"" type=""fixed"" spacing=""50"" /></timingGrids>
  <tracks><track totalCentiseconds=""300"" timingGrid=""0""><channels><channel savedIndex=""0"" /></channels></track></tracks>
</sequence>";

        /// <summary>
        /// The GUID gives each test instance its own folder, so runs never see each other's files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pe-prv-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is kept so that Dispose can restore the shared settings path that the constructor
        /// points into the temp folder.
        /// </summary>
        private readonly string oldSettings = SharedObjects.SharedXmlFileName;
        /// <summary>
        /// Every preview made through NewPreview is kept here, so Dispose can take each one out of
        /// the shared list again.
        /// </summary>
        private readonly List<PreviewClass> previews = new List<PreviewClass>();
        private readonly Form window = new Form { ClientSize = new Size(1000, 600) };
        private readonly PreviewClass preview;
        private readonly PropClass line;
        private readonly string lms;

        public PreviewTests()
        {
            Directory.CreateDirectory(folder);
            // The design test reads this file to check that an edited prop was saved there.
            SharedObjects.SharedXmlFileName = Path.Combine(folder, "settings.xml");
            SharedObjects.AddCollection(SharedObjects.previews);
            lms = Path.Combine(folder, "song.lms");
            File.WriteAllText(lms, Lms);

            // Line: 4 RGB nodes, circuits 1-12; Arch: 2 nodes, circuits 101-106
            preview = NewPreview("Yard");
            // The field is kept because the first test selects this prop in the design dialog and
            // the second test copies its id.
            line = new PropClass { Name = "Line", NodesPerString = 4 };
            preview.props.Add(line);
            preview.props.Add(new PropClass { Name = "Arch", NodesPerString = 2, StartCircuit = 101 });
            preview.Init();
            // The .lpe has the .lms file's base name and carries the preview's id. Its
            // SequenceProps element is empty.
            File.WriteAllText(Path.ChangeExtension(lms, ".lpe"), "<PixelEditorSequence version=\"1\"><PreviewClass id=\"" + preview.id + "\" Name=\"Yard\" /><SequenceProps /></PixelEditorSequence>");
        }

        public void Dispose()
        {
            window.Dispose();
            // The previews are removed from the shared list before the settings path is restored
            // and the folder deleted, so the next test starts without them.
            previews.ForEach(p => SharedObjects.previews.Remove(p));
            SharedObjects.SharedXmlFileName = oldSettings;
            Directory.Delete(folder, true);
        }

        private PreviewClass NewPreview(string name)
        {
            // The GUID suffix keeps the name unique among the shared previews; the assign test
            // selects the preview in the dialog by this name.
            PreviewClass p = new PreviewClass { Name = name + Guid.NewGuid().ToString("N") };
            SharedObjects.previews.Add(p);
            previews.Add(p);
            return p;
        }

        // as Form1 opens a sequence: the tab loads it
        private PE_SequenceTab_Control OpenTab(out SequenceClass seq)
        {
            seq = new SequenceClass(lms);
            PE_SequenceTab_Control tab = new PE_SequenceTab_Control(seq, new FormEffectSettings(), new FormPreviewPlay(), new GLControl(), new GLControl()) { Dock = DockStyle.Fill };
            window.Controls.Add(tab);
            window.Show();
            tab.Init();
            Application.DoEvents();

            // One event runs from 0 to 100 centiseconds at intensity 100 on each prop. At 10
            // centiseconds per tick, Painted(seq, 5) looks at 50 cs, which is inside these events.
            foreach ( string name in new[] { "Line", "Arch" } ) Track(seq, name).Add(0, 100, 100, 100, WhiteEffect);
            CalcIntensityData.BackgroundCalc(seq);
            WaitCalc(seq);
            return tab;
        }

        private static void WaitCalc(SequenceClass seq)
        {
            // The loop polls for up to 600 × 50 ms = 30 s, then asserts, so a calculation that
            // never finishes fails the test instead of hanging it.
            for ( int i = 0; i < 600 && seq.IntensityDataState != IntensityDataStateEnum.Complete; ++i ) Thread.Sleep(50);
            Assert.Equal(IntensityDataStateEnum.Complete, seq.IntensityDataState);
        }

        private static SeqEventCollectionPE Track(SequenceClass seq, string name)
        {
            // First throws if no row has that name, and the cast throws if the row is not a
            // SequencePropPE; track 0 is read.
            return ( (SequencePropPE)seq.SeqPropList.First(p => p.PropName == name) ).GetEventTrackPE(0);
        }

        private static T Field<T>(object obj, string name)
        {
            // Private fields are read by name. GetField returns null for a renamed field, so a
            // rename shows up here as a NullReferenceException.
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        private static string[] PropRows(PE_SequenceTab_Control tab)
        {
            return Field<ListBox>(tab, "ListBoxProps").Items.Cast<object>().Select(row => row.ToString()).ToArray();
        }

        // does what the user does in the dialog T once it is shown (the tab shows it modally)
        private static void WhenShown<T>(Action<T> userActions) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the message
            // loop of the modal dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                // While the dialog is not yet open and visible, the tick returns and the timer
                // waits for the next one.
                if ( dialog == null || !dialog.Visible ) return;
                // The timer stops before userActions runs, so the actions happen only once even if
                // the dialog stays open for a while.
                timer.Stop();
                userActions(dialog);
            };
            timer.Start();
        }

        // a value typed into a row of the property grid
        private static void Edit(PropertyGrid grid, string label, object value)
        {
            // SelectedGridItem can be any row, so the code climbs to the root to search the whole
            // grid.
            GridItem root = grid.SelectedGridItem;
            while ( root.Parent != null ) root = root.Parent;
            GridItem item = Flatten(root).First(i => i.Label == label);
            object oldValue = item.Value;
            // The value is set through the property's descriptor, and the protected
            // OnPropertyValueChanged is then invoked. This way the form's PropertyValueChanged
            // handlers run as if the user had typed the value. The old value is read first, for
            // the event arguments.
            item.PropertyDescriptor.SetValue(grid.SelectedObject, value);
            typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new PropertyValueChangedEventArgs(item, oldValue) });
        }

        private static IEnumerable<GridItem> Flatten(GridItem item)
        {
            // Items are listed depth first, each parent before its children.
            return new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Flatten));
        }

        // the channels (circuit: intensity) the sequence sends for the preview at a tick
        private static Dictionary<int, byte> Painted(SequenceClass seq, int tick)
        {
            using ( Form form = new Form { ClientSize = new Size(200, 200) } )
            {
                // A separate window with its own GL control gives a context, made current before
                // PaintPreview draws.
                GLControl gl = new GLControl { Dock = DockStyle.Fill };
                form.Controls.Add(gl);
                form.Show();
                Application.DoEvents();
                gl.MakeCurrent();
                SharedOutput.PaintPreview(seq.SeqPropList, tick, gl.Size, true);
            }
            // The fourth colon-separated part of each key in the last block that was sent is
            // parsed as the circuit. Its byte is kept as the intensity.
            return CommClient.LastBlock.ToDictionary(kv => Convert.ToInt32(kv.Key.Split(':')[3]), kv => kv.Value);
        }

        [Fact]
        public void PropEditedInTheDesignViewChangesTheNodesTheSequencePaintsAndItsPropList()
        {
            SequenceClass seq;
            PE_SequenceTab_Control tab = OpenTab(out seq);
            Assert.Equal(new[] { "Line", "Arch" }, PropRows(tab));
            // Before the edit, 4 × 3 = 12 Line channels start at 1 and 2 × 3 = 6 Arch channels
            // start at 101.
            Assert.Equal(Enumerable.Range(1, 12).Concat(Enumerable.Range(101, 6)), Painted(seq, 5).Keys.OrderBy(c => c));

            // The handler is queued before ShowDesignView, which does not return until
            // design.Close runs.
            WhenShown<FormPreviewDesign>(design =>
            {
                Field<ListBox>(design, "listBoxProps").SelectedItem = line;
                PropertyGrid grid = Field<PropertyGrid>(design, "propertyGrid");
                Edit(grid, "NodesPerString", 6);
                Edit(grid, "StartCircuit", 21);
                Edit(grid, "Name", "Eave");
                Field<Button>(design, "buttonAddGroup").PerformClick();
                // Checking item 0 makes Line the group's only member, as the assertion on Group 1
                // shows.
                Field<CheckedListBox>(design, "checkedListBoxMembers").SetItemChecked(0, true);
                design.Close();
            });
            tab.ShowDesignView();
            // The tab recalculates after the dialog closes, so the intensity data is awaited again
            // before painting.
            WaitCalc(seq);

            Assert.Equal(new[] { "Eave", "Arch", "Group 1" }, PropRows(tab));
            Assert.Equal(new[] { line }, preview.propGroups.FindByName("Group 1").GetPropList());
            // With 6 nodes × 3 = 18 channels from circuit 21, Line now paints 21 to 38, and Arch
            // stays at 101 to 106.
            Assert.Equal(Enumerable.Range(21, 18).Concat(Enumerable.Range(101, 6)), Painted(seq, 5).Keys.OrderBy(c => c));
            // Arch's event at intensity 100 is still painted at 255 after the edit.
            Assert.Equal(255, Painted(seq, 5)[101]);
            Assert.True(seq.UnsavedChanges);
            Assert.Contains("Eave", File.ReadAllText(SharedObjects.SharedXmlFileName));
        }

        [Fact]
        public void AssigningAnotherPreviewKeepsTheEventsOfPropsInBoth()
        {
            SequenceClass seq;
            PE_SequenceTab_Control tab = OpenTab(out seq);

            // the other preview has Line (same id), an Arch of its own (same name) and a Star
            PreviewClass other = NewPreview("Garage");
            // This prop shares Line's id. The Arch below has the same name but a new id, and Star
            // exists only in the other preview.
            other.props.Add(new PropClass(line.id) { Name = "Line", NodesPerString = 4 });
            other.props.Add(new PropClass { Name = "Arch", NodesPerString = 3, StartCircuit = 101 });
            other.props.Add(new PropClass { Name = "Star", StartCircuit = 50 });
            other.Init();

            WhenShown<FormSelectPreview>(dialog =>
            {
                // The list box is searched by preview name, not by PreviewClass object.
                Field<ListBox>(dialog, "listBoxPreviews").SelectedItem = other.Name;
                Field<Button>(dialog, "buttonOK").PerformClick();
            });
            tab.ChangePreview();
            WaitCalc(seq);

            Assert.Same(other, seq.Preview);
            Assert.Equal(new[] { "Line", "Arch", "Star" }, PropRows(tab));
            // Every row that still has a prop or group must point into the newly assigned preview.
            Assert.All(seq.SeqPropList.Where(p => p.PropOrGroup != null), p => Assert.Contains(p.PropOrGroup, other.props.ObjecList()));
            foreach ( string name in new[] { "Line", "Arch" } )
            {
                // The test expects the event to be kept both for Line, which is matched by id, and
                // for Arch, which is matched only by name.
                Assert.Equal(new[] { "0-100:100:" + WhiteEffect }, Track(seq, name).Events.Select(e => e.Start + "-" + e.End + ":" + e.StartIntensity + ":" + e.Effect));
            }
            Assert.Empty(Track(seq, "Star").Events);
        }
    }
}

/*
 * Tests of the sequence tab's migration jobs, run against a temp .lms sequence and a .lpe file
 * that names a preview with the props Line, Arch and Flood. The constructor writes both files,
 * adds the preview to the shared previews list, loads the sequence and builds the tab; Dispose
 * undoes each step. Run starts a Windows Forms timer that answers the expected dialog and records
 * every message box while the job blocks in its modal loop. The helpers read a prop's events, its
 * composite intensities after a background calc, and the effect count of each channel in a
 * sequence file. The tests cover a grid-file import under two cultures, an import with nothing
 * mapped, and moving Line's channel data into the prop and then out of the sequence file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using SelroVo;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.Migration
{
    /// <summary>Sequence > Migration Tools on a small .lms and .lpe in a temp folder, the dialogs answered as a user would.</summary>
    [Collection("SharedObjects")]
    public class MigrationTests : IDisposable
    {
        //Line (4 RGB nodes, circuits 1-12): every channel full, then a fade up; Arch (circuits 13-18): one channel; Flood: traditional, circuit 20
        private static readonly string Lms = @"<?xml version=""1.0"" encoding=""utf-8""?>
<sequence saveFileVersion=""14""><channels>" +
            string.Concat(Enumerable.Range(1, 12).Select(c => Channel(c, "name=\"Line\"", Effect(0, 100, 100, 100) + Effect(100, 200, 0, 100)))) +
            Channel(13, "name=\"Arch\"", Effect(200, 300, 50, 50)) + Channel(20, "name=\"Flood\"", Effect(0, 400, 100, 100)) + @"</channels>
  <timingGrids><timingGrid saveID=""0"" name=""Fixed"" type=""fixed"" spacing=""50"" /></timingGrids>
  <tracks><track totalCentiseconds=""400"" timingGrid=""0""><channels><channel savedIndex=""0"" /></channels></track></tracks>
</sequence>";

        /// <summary>
        /// The circuit number is also written as savedIndex, so the channels get the indexes 1-12,
        /// 13 and 20; name is passed in as a whole attribute, quotes included.
        /// </summary>
        private static string Channel(int circuit, string name, string effects)
        {
            return string.Format("<channel {0} deviceType=\"LOR\" network=\"0\" unit=\"1\" circuit=\"{1}\" savedIndex=\"{1}\">{2}</channel>", name, circuit, effects);
        }

        /// <summary>
        /// Times are centiseconds, matching the track's totalCentiseconds of 400, and intensities
        /// run 0-100; later asserts show 100 composites to 255 and 50 to 127.
        /// </summary>
        private static string Effect(int start, int end, int startIntensity, int endIntensity)
        {
            return string.Format("<effect type=\"intensity\" startCentisecond=\"{0}\" endCentisecond=\"{1}\" startIntensity=\"{2}\" endIntensity=\"{3}\" />", start, end, startIntensity, endIntensity);
        }

        /// <summary>
        /// A Guid in the name gives each test instance its own folder, which Dispose deletes with
        /// everything the jobs wrote into it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pe-mig-" + Guid.NewGuid().ToString("N"));
        private readonly PreviewClass preview;
        private readonly string lms;
        private readonly SequenceClass seq;
        private readonly PE_SequenceTab_Control tab;
        /// <summary>
        /// Each message box Run closes adds one "caption: text" entry, in the order shown; tests
        /// compare the whole list, so the third test clears it between its two jobs.
        /// </summary>
        private readonly List<string> messages = new List<string>();

        public MigrationTests()
        {
            Directory.CreateDirectory(folder);
            lms = Path.Combine(folder, "song.lms");
            File.WriteAllText(lms, Lms);

            // The name is made unique because the preview goes into the static
            // SharedObjects.previews list, which the other classes in this collection use too.
            preview = new PreviewClass { Name = "Mig" + Guid.NewGuid().ToString("N") };
            preview.props.Add(new PropClass { Name = "Line", NodesPerString = 4 });
            preview.props.Add(new PropClass { Name = "Arch", NodesPerString = 2, StartCircuit = 13 });
            preview.props.Add(new PropClass { Name = "Flood", SequenceMethod = PropSequenceMethod.Traditional, StringType = PropStringType.Traditional, StartCircuit = 20 });
            SharedObjects.previews.Add(preview);
            preview.Init();
            // The .lpe is read by Load and names this preview by its id; its SequenceProps element
            // is empty, so the props start with no events of their own.
            File.WriteAllText(Path.ChangeExtension(lms, ".lpe"), "<PixelEditorSequence version=\"1\"><PreviewClass id=\"" + preview.id + "\" Name=\"P\" /><SequenceProps /></PixelEditorSequence>");

            seq = new SequenceClass(lms);
            // Load returns an empty string on success; any other text is an error message and
            // would show in the failed assertion.
            Assert.Equal(string.Empty, seq.Load());
            // Only the sequence is given; the effect settings form, the playback form and both GL
            // controls are null here, unlike in the playback tests.
            tab = new PE_SequenceTab_Control(seq, null, null, null, null);
        }

        public void Dispose()
        {
            tab.Dispose();
            SharedObjects.previews.Remove(preview);
            // Recursive delete also removes the copy of the original sequence that the removal job
            // saves.
            Directory.Delete(folder, true);
        }

        // runs a Migration Tools job of the tab; the dialog of type T is answered by answer (then OK), message boxes are noted and closed
        private void Run<T>(Action job, Action<T> answer) where T : Form
        {
            // HashSet.Add returns false for a form seen before, so a dialog that is still visible
            // on the next tick is not answered twice.
            HashSet<Form> seen = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, and that thread keeps pumping messages
            // inside the modal loop the job opens, so the answers arrive while job() is blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // ToList takes a snapshot, because setting DialogResult closes forms and changes
                // OpenForms while it is being enumerated.
                foreach ( Form dlg in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList() )
                {
                    if ( dlg is T )
                    {
                        answer((T)dlg);
                        // Setting DialogResult on a modal form ends its ShowDialog call with that
                        // result.
                        dlg.DialogResult = DialogResult.OK;
                    }
                    else if ( dlg.GetType().Name == "MessageBoxForm" )
                    {
                        // The message box is matched by its runtime type name, and its text is
                        // read by reflection from the non-public field msgbox_text; any other form
                        // is left open.
                        messages.Add(dlg.Text + ": " + dlg.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg));
                        dlg.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                // The timer is disposed even when job throws, so it cannot answer dialogs opened
                // later.
                timer.Dispose();
            }
        }

        /// <summary>
        /// GetField with NonPublic does not return private fields declared in base classes, so the
        /// loop walks up BaseType until a type declares the field; if none does, type becomes null
        /// and the loop throws.
        /// </summary>
        private static T Field<T>(object obj, string name)
        {
            Type type = obj.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        private SeqEventCollectionPE Track(string name)
        {
            // Takes event track 0 of the first sequence prop with this name; First throws when
            // there is no such prop.
            return ( (SequencePropPE)seq.SeqPropList.First(p => p.PropName == name) ).GetEventTrackPE(0);
        }

        private static string Events(SeqEventCollectionBase track)
        {
            // Each event becomes "start-end:startIntensity-endIntensity:effect", joined with
            // spaces, so "0-100:100-100:" is a full-on event with an empty effect string.
            return string.Join(" ", track.Events.Select(e => e.Start + "-" + e.End + ":" + e.StartIntensity + "-" + e.EndIntensity + ":" + e.Effect));
        }

        private byte[] Composite(string name, int tick)
        {
            // The calc runs in the background; the loop polls every 50 ms, up to 600 times (about
            // 30 s), and does not assert, so a timeout returns whatever data exists by then.
            CalcIntensityData.BackgroundCalc(seq);
            for ( int i = 0; i < 600 && seq.IntensityDataState != IntensityDataStateEnum.Complete; ++i ) Thread.Sleep(50);
            SequencePropBase seqprop = seq.SeqPropList.First(p => p.PropName == name);
            // One byte per channel of the prop at the given tick, so 12 values for Line.
            return Enumerable.Range(0, ( (PropClass)seqprop.PropOrGroup ).TotalChannels()).Select(ch => seqprop.GetCompositeIntensity(ch, tick)).ToArray();
        }

        private static IEnumerable<string> ChannelEffects(string sequenceFile)
        {
            // Yields "name:count" per channel element in file order, e.g. "Line:2" for a Line
            // channel holding the full-on effect and the fade.
            return XDocument.Load(sequenceFile).Root.Element("channels").Elements("channel").Select(c => (string)c.Attribute("name") + ":" + c.Elements("effect").Count());
        }

        private static string XlightsEffect(string effect1, string parms)
        {
            Func<int, string> palette = n => string.Join(",", Enumerable.Range(1, 6).Select(i => "E" + n + "_BUTTON_Palette" + i + "=#" + ( i == 1 ? "FF0000" : "00FF00" ) + ",E" + n + "_CHECKBOX_Palette" + i + "=" + ( i <= 2 ? 1 : 0 )));
            // The cell is a comma-separated list: the effect name, None as the second effect,
            // "Effect 1", a sparkle setting, parms, then a six-entry palette for each effect (red
            // first, green after, the first two checked); parms must end with a comma because the
            // palette follows directly.
            return effect1 + ",None,Effect 1,ID_SLIDER_SparkleFrequency=200," + parms + palette(1) + "," + palette(2);
        }

        private static string PixelEditorEffect(string xlightsEffect)
        {
            // Parses the same cell with a mixer that has no prop and serializes it, giving the
            // effect string the import should put on the events.
            rgbEffectsMixClass mixer = new rgbEffectsMixClass(null);
            mixer.LoadXlights3Parms(xlightsEffect.Split(','));
            return mixer.Parms2String();
        }

        [Theory]
        [InlineData("en-US")]
        [InlineData("de-DE")]  // the file's times have a decimal point here too
        public void XLights3FileImportsIntoTheMappedProps(string culture)
        {
            CultureInfo oldCulture = Thread.CurrentThread.CurrentCulture;
            // The culture is set on the test thread and restored in the finally block, so later
            // tests keep the culture they started with.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            string bars = XlightsEffect("Bars", "E1_SLIDER_Speed=10,E1_CHOICE_Bars_Direction=Left,E1_SLIDER_Bars_BarCount=3,E1_CHECKBOX_Bars_Highlight=0,E1_CHECKBOX_Bars_3D=0,");
            string wash = XlightsEffect("Color Wash", "E1_SLIDER_Speed=10,E1_CHECKBOX_ColorWash_HFade=1,E1_CHECKBOX_ColorWash_VFade=0,");
            string off = XlightsEffect("None", "");
            Func<string[], string> row = cells => "<tr>" + string.Concat(cells.Select(c => "<td Protected=\"0\">" + c + "</td>")) + "</tr>";
            string xml = Path.Combine(folder, "song.xml");
            // A header row names the model columns Line, MegaArch and Tree, and the rows start at
            // 0.000, 1.500 and 3.000 seconds; at 3.000 the MegaArch cell holds the None effect.
            File.WriteAllText(xml, "<xsequence BaseChannel=\"0\" ChanCtrlBasic=\"0\" ChanCtrlColor=\"0\">" +
                row(new[] { "Start Time", "Label", "Line", "MegaArch", "Tree" }) + row(new[] { "0.000", "", bars, wash, bars }) +
                row(new[] { "1.500", "", wash, "", "" }) + row(new[] { "3.000", "Off", "", off, "" }) + "</xsequence>");

            string[] models = null;
            try
            {
                Run<FormXlightsImport>(tab.ImportXlightsFile, dlg =>
                {
                    // Calls the private LoadXlightsFile with the path, then reads each mapping row
                    // as "model=prop" and maps row 1 (MegaArch) to Arch by hand.
                    dlg.GetType().GetMethod("LoadXlightsFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { xml });
                    DataGridView grid = Field<DataGridView>(dlg, "dataGridViewMapping");
                    models = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value).ToArray();
                    grid.Rows[1].Cells[1].Value = "Arch";
                });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = oldCulture;
            }

            // Only Line matched a prop by name; Tree stays unmapped, so its Bars cell imports
            // nothing.
            Assert.Equal(new[] { "Line=Line", "MegaArch=", "Tree=" }, models);
            Assert.Equal(new[] { "xLights Import: Import completed successfully." }, messages);
            // Seconds become centiseconds: Bars runs from 0 to 150 (1.500 s), and Color Wash runs
            // from 150 to 400, the sequence end, because no later Line cell follows it.
            Assert.Equal("0-150:100-100:" + PixelEditorEffect(bars) + " 150-400:100-100:" + PixelEditorEffect(wash), Events(Track("Line")));
            // The None cell at 3.000 ends Arch's wash at 300 and adds no event of its own.
            Assert.Equal("0-300:100-100:" + PixelEditorEffect(wash), Events(Track("Arch")));
        }

        [Fact]
        public void NothingMappedImportsNothing()
        {
            // The answer leaves the dialog as it opened, with no file loaded, so nothing is mapped
            // and the job only warns.
            Run<FormXlightsImport>(tab.ImportXlightsFile, dlg => { });
            Assert.Equal(new[] { "Warning: No props were mapped, so nothing was imported." }, messages);
        }

        [Fact]
        public void SequenceEditorDataMovesIntoTheCheckedPropAndOutOfTheSequenceFile()
        {
            // Before migration, Line's channel data lives only in the sequence, so the prop
            // composites to zero on all 12 channels.
            Assert.Equal(new byte[12], Composite("Line", 5));
            string[] listed = null;
            Run<FormSEChannelMigration>(tab.ImportFromSequenceEditor, dlg =>
            {
                ListView list = Field<ListView>(dlg, "listViewProps");
                listed = list.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
                // Item 0 is Line, so only Line is migrated.
                list.Items[0].Checked = true;
            });
            // Line has 12 channels holding 24 effects; Arch lists 1 channel and 1 effect because
            // only circuit 13 is in the file; Flood is not among the items.
            Assert.Equal(new[] { "Line 12 24", "Arch 1 1" }, listed);
            Assert.Equal(new[] { "Migrate From Sequence Editor: 1 prop migrated successfully" }, messages);
            // Each channel's two effects become two prop events with an empty effect string: full
            // from 0 to 100, then a fade up from 100 to 200.
            Assert.Equal("0-100:100-100: 100-200:0-100:", Events(Track("Line")));
            Assert.Equal("", Events(Track("Arch")));
            Assert.Equal(Enumerable.Repeat((byte)255, 12), Composite("Line", 5));
            Assert.Equal(Enumerable.Repeat((byte)127, 12), Composite("Line", 15));
            // Ticks 5, 15 and 25 land in the full part, halfway through the fade (50 % gives 127)
            // and after the end, which implies 10 centiseconds per tick.
            Assert.Equal(new byte[12], Composite("Line", 25));

            messages.Clear();
            Run<FormSEChannelDelete>(tab.RemoveChannelsFromSequenceEditor, dlg => Field<ListView>(dlg, "listViewProps").Items[0].Checked = true);
            // The first message ends with the path of the saved copy of the original sequence on
            // its last line.
            Assert.StartsWith("Sequence Editor Channel Data Removal: Original sequence saved to:", messages[0]);
            Assert.Equal("Remove Channel Data From Sequence Editor: Data for 1 prop removed successfully", messages[1]);
            // The saved copy still holds 2 effects on each Line channel.
            Assert.Equal(Enumerable.Repeat("Line:2", 12).Concat(new[] { "Arch:1", "Flood:1" }), ChannelEffects(messages[0].Split('\n').Last()));

            seq.SavePEFile();
            // Only after SavePEFile does song.lms show Line's channels emptied, while Arch and
            // Flood keep theirs; Line's composite still comes from the prop's own events.
            Assert.Equal(Enumerable.Repeat("Line:0", 12).Concat(new[] { "Arch:1", "Flood:1" }), ChannelEffects(lms));
            Assert.Equal(Enumerable.Repeat((byte)255, 12), Composite("Line", 5));
        }
    }
}

/*
 * Plays a small sequence through the preview painter and through the sequence tab. The constructor
 * writes an .lms holding one Flood ramp and naming an empty music file, sets PIXELEDITOR_DATA to
 * the temp folder, and builds the preview (Line, Arch and Flood, with Line and Arch in the group
 * All) and its .lpe. LoadAndCalc adds prop events and waits for the background calc. One test
 * paints chosen ticks and compares the block sent to the lights; the other plays Line through the
 * tab's private tick and paint methods, with and without music, until playback stops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OpenTK;
using SelroVo;
using WMPLib;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.Playback
{
    /// <summary>Playback of a small sequence (.lms with music, .lpe) in a temp folder, painted into a GL window under Xvfb.</summary>
    [Collection("SharedObjects")]
    public class PlaybackTests : IDisposable
    {
        /// <summary>
        /// A color wash with one white palette entry; mixed with itself as Left at 0 %, the output
        /// is white scaled only by the event's intensity.
        /// </summary>
        private const string White = "colorwash:FFFFFFFF,FFFFFFFF,1;0:full|full";
        private const string WhiteEffect = White + "#" + White + "#Left,0,0,Normal,0";

        //Line (4 RGB nodes, circuits 1-12) and Arch (2 nodes, 13-18) in the group All; Flood: traditional, circuit 20
        private const string Lms = @"<?xml version=""1.0"" encoding=""utf-8""?>
<sequence saveFileVersion=""14"" musicFilename=""song.mp3"">
  <channels>
    <channel name=""Flood"" deviceType=""LOR"" network=""0"" unit=""1"" circuit=""20"" savedIndex=""0"">
      <effect type=""intensity"" startCentisecond=""100"" endCentisecond=""200"" startIntensity=""0"" endIntensity=""100"" />
    </channel>
  </channels>
  <timingGrids><timingGrid saveID=""0"" name=""Fixed"" type=""fixed"" spacing=""50"" /></timingGrids>
  <tracks><track totalCentiseconds=""300"" timingGrid=""0""><channels><channel savedIndex=""0"" /></channels></track></tracks>
</sequence>";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "pe-play-" + Guid.NewGuid().ToString("N"));
        private readonly PreviewClass preview;
        private readonly string lms;
        private readonly Form window = new Form { ClientSize = new Size(300, 200) };
        /// <summary>
        /// The old value is read when the instance is created, before the constructor changes it,
        /// and Dispose puts it back.
        /// </summary>
        private readonly string oldData = Environment.GetEnvironmentVariable("PIXELEDITOR_DATA");

        public PlaybackTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("PIXELEDITOR_DATA", folder);
            lms = Path.Combine(folder, "song.lms");
            File.WriteAllText(lms, Lms);
            // The music file only has to exist for musicFilename to resolve; it is left empty.
            File.WriteAllText(Path.Combine(folder, "song.mp3"), "");

            preview = new PreviewClass { Name = "Play" + Guid.NewGuid().ToString("N") };
            PropClass line = new PropClass { Name = "Line", NodesPerString = 4 };
            PropClass arch = new PropClass { Name = "Arch", NodesPerString = 2, StartCircuit = 13 };
            PropClass flood = new PropClass { Name = "Flood", SequenceMethod = PropSequenceMethod.Traditional, StringType = PropStringType.Traditional, StartCircuit = 20 };
            preview.props.Add(line);
            preview.props.Add(arch);
            preview.props.Add(flood);
            PropGroup group = new PropGroup { Name = "All", Arrangement = PropGroupArrangement.Horizontal };
            group.UpdateProps(new[] { line, arch });
            preview.propGroups.Add(group);
            SharedObjects.previews.Add(preview);
            preview.Init();
            File.WriteAllText(Path.ChangeExtension(lms, ".lpe"), "<PixelEditorSequence version=\"1\"><PreviewClass id=\"" + preview.id + "\" Name=\"P\" /><SequenceProps /></PixelEditorSequence>");
        }

        public void Dispose()
        {
            window.Dispose();
            Environment.SetEnvironmentVariable("PIXELEDITOR_DATA", oldData);
            SharedObjects.previews.Remove(preview);
            Directory.Delete(folder, true);
        }

        // Line: full white, then a fade up; the group All at 50 % over both props
        private SequenceClass LoadAndCalc()
        {
            SequenceClass seq = new SequenceClass(lms);
            // Load returns an empty string on success.
            Assert.Equal(string.Empty, seq.Load());
            Track(seq, "Line").Add(0, 100, 100, 100, WhiteEffect);
            Track(seq, "Line").Add(100, 200, 0, 100, WhiteEffect);
            // All covers Line and Arch at 50 % from 150 to 250, overlapping Line's fade.
            Track(seq, "All").Add(150, 250, 50, 50, WhiteEffect);
            CalcIntensityData.BackgroundCalc(seq);
            // Polls every 50 ms for up to about 30 s, then asserts the calc finished.
            for ( int i = 0; i < 600 && seq.IntensityDataState != IntensityDataStateEnum.Complete; ++i ) Thread.Sleep(50);
            Assert.Equal(IntensityDataStateEnum.Complete, seq.IntensityDataState);
            return seq;
        }

        private static SeqEventCollectionPE Track(SequenceClass seq, string name)
        {
            return ( (SequencePropPE)seq.SeqPropList.First(p => p.PropName == name) ).GetEventTrackPE(0);
        }

        private GLControl ShowGL()
        {
            GLControl gl = new GLControl { Dock = DockStyle.Fill };
            window.Controls.Add(gl);
            window.Show();
            // The window is shown and events pumped so the control's handle and GL context exist
            // before MakeCurrent.
            Application.DoEvents();
            gl.MakeCurrent();
            return gl;
        }

        // the block the lights receive: every circuit of Line (1-12), Arch (13-18) and Flood (20) at these intensities
        private static Dictionary<string, byte> Block(byte line, byte arch, byte flood)
        {
            // Circuit 19 is skipped because no prop uses it; Arch's 2 RGB nodes fill circuits
            // 13-18, and each circuit is keyed by ChannelKey for LOR network 0, unit 1.
            return Enumerable.Range(1, 20).Where(c => c != 19).ToDictionary(c => CommClient.ChannelKey((int)LORDeviceType.LOR, 0, 1, (short)c),
                                                                            c => c <= 12 ? line : c <= 18 ? arch : flood);
        }

        [Fact]
        public void LightsReceiveTheCompositeIntensitiesOfTheTick()
        {
            SequenceClass seq = LoadAndCalc();
            GLControl gl = ShowGL();

            Dictionary<int, Dictionary<string, byte>> expected = new Dictionary<int, Dictionary<string, byte>>
            {
                { 5, Block(255, 0, 0) },        // Line full on
                { 15, Block(254, 127, 127) },   // Line half way up and All at 50 %: 127 + 127; Flood's ramp half way
                { 18, Block(255, 127, 204) },   // Line at 80 % and All add up past full; Flood at 80 %
                { 22, Block(127, 127, 0) },     // All alone, Flood's ramp ended
                { 27, Block(0, 0, 0) },
            };
            foreach ( KeyValuePair<int, Dictionary<string, byte>> tick in expected )
            {
                SharedOutput.PaintPreview(seq.SeqPropList, tick.Key, gl.Size, true);
                // Both sides are sorted by key, so only keys and values count and dictionary order
                // does not.
                Assert.Equal(tick.Value.OrderBy(kv => kv.Key), CommClient.LastBlock.OrderBy(kv => kv.Key));
            }
        }

        private static object Call(object obj, string name, params object[] args)
        {
            // Looks up a public or non-public instance method by name and invokes it; GetMethod
            // throws if the name is overloaded.
            return obj.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(obj, args);
        }

        private static T Field<T>(object obj, string name)
        {
            // Unlike the migration tests' version, this looks only at the object's own type and
            // does not walk up its base types.
            return (T)obj.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(obj);
        }

        // the prop list's Play Full on Line; then the program's timer tick and right window paint, over and over
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PlayingAPropAdvancesTicksAndStopsAtTheEndOfTheRange(bool music)
        {
            // Without music, the musicFilename attribute is removed from the file before
            // LoadAndCalc loads it.
            if ( !music ) File.WriteAllText(lms, Lms.Replace(" musicFilename=\"song.mp3\"", ""));
            SequenceClass seq = LoadAndCalc();
            // Form1 (never loaded, so never disposed: its Dispose needs the timer that Form1_Load starts) for the playback location
            using ( FormPreviewPlay playback = new FormPreviewPlay { MainWindow = new Form1() } )
            {
                GLControl glLeft = new GLControl { Dock = DockStyle.Left }, glRight = new GLControl { Dock = DockStyle.Right };
                // Here the tab gets a real effect settings form, the playback form and both GL
                // controls.
                PE_SequenceTab_Control tab = new PE_SequenceTab_Control(seq, new FormEffectSettings(), playback, glLeft, glRight) { Dock = DockStyle.Fill };
                window.ClientSize = new Size(1000, 600);
                window.Controls.AddRange(new Control[] { tab, glLeft, glRight });
                window.Show();
                // Init runs after the window is shown, and the events are pumped before the tab is
                // used.
                tab.Init();
                Application.DoEvents();

                ListBox props = Field<ListBox>(tab, "ListBoxProps");
                props.SelectedItem = Track(seq, "Line");
                // With Line selected, clicking Play Full makes Line's sequence prop the PlayItem.
                Field<ToolStripMenuItem>(tab, "playFullToolStripMenuItem").PerformClick();
                Assert.Same(Track(seq, "Line").SeqProp, tab.PlayItem);

                List<int> ticks = new List<int>();
                // At most 1000 rounds, so playback that never stops fails the test instead of
                // hanging it.
                while ( Field<PlayStateEnum>(tab, "_playState") != PlayStateEnum.Stopped && ticks.Count < 1000 )
                {
                    Call(tab, "DoTick", PlaybackLocationEnum.hidden);
                    // GL calls go to the current context, so the right control is made current
                    // before its paint.
                    glRight.MakeCurrent();
                    Call(tab, "PaintRightWindow", glRight);
                    ticks.Add(Field<int>(tab, "m_CurrentTick"));
                    Application.DoEvents();
                    // With music, each round sleeps so the player's position can move on between
                    // ticks.
                    if ( music ) Thread.Sleep(10);
                }

                Assert.Equal(PlayStateEnum.Stopped, Field<PlayStateEnum>(tab, "_playState"));
                Assert.Null(tab.PlayItem);
                // Ticks never go backwards.
                Assert.Equal(ticks.OrderBy(t => t), ticks);
                if ( music )
                {
                    // With music, ticks follow the player, so some repeat: the last is TotalTicks
                    // or one past it, more than half are distinct, and the player ends stopped.
                    Assert.InRange(ticks.Last(), seq.TotalTicks, seq.TotalTicks + 1);
                    Assert.True(ticks.Distinct().Count() > seq.TotalTicks / 2);
                    Assert.Equal(WMPPlayState.wmppsStopped, playback.PlayerState);
                }
                else
                {
                    // Without music, each DoTick call advances by exactly one tick, from 1 to
                    // TotalTicks.
                    Assert.Equal(Enumerable.Range(1, seq.TotalTicks), ticks);
                }
            }
        }
    }
}

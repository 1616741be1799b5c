/*
 * Exercises SequenceClass directly: loading, the prop list, editing events and pasting them, undo
 * and redo, timing marks, composite intensity, saving and reloading, the intensity file, and load
 * warnings. The constructor writes an .lms file with a channel that has effects and two timing
 * grids, plus an empty music file. It also registers a preview whose Line, Arch and Flood props
 * and All group the sequence binds to. The .lpe gives Line one event, "a", from 0 to 100. Load
 * asserts an empty warning string, and the track and event helpers format events as text for the
 * comparisons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.Sequence
{
    /// <summary>SequenceClass as the program uses it, on a small .lms and .lpe written to a temp folder.</summary>
    [Collection("SharedObjects")]
    public class SequenceTests : IDisposable
    {
        /// <summary>
        /// These effect constants match the other test classes; the composite and intensity file
        /// tests paint with WhiteEffect.
        /// </summary>
        private const string White = "colorwash:FFFFFFFF,FFFFFFFF,1;0:full|full";
        private const string WhiteEffect = White + "#" + White + "#Left,0,0,Normal,0";

        //Line (4 RGB nodes, circuits 1-12) and Arch (2 nodes, 13-18) in the group All; Flood: traditional, circuit 20
        private const string Lms = @"<?xml version=""1.0"" encoding=""utf-8""?>
<sequence saveFileVersion=""14"" musicFilename=""song.mp3"">
  <channels>
    <channel name=""Flood"" deviceType=""LOR"" network=""0"" unit=""1"" circuit=""20"" savedIndex=""0"">
      <effect type=""intensity"" startCentisecond=""0"" endCentisecond=""100"" intensity=""100"" />
      <effect type=""intensity"" startCentisecond=""100"" endCentisecond=""200"" startIntensity=""0"" endIntensity=""100"" />
    </channel>
    <channel name=""Meta"" savedIndex=""1"" />
  </channels>
  <timingGrids>
    <timingGrid saveID=""0"" name=""Marks"" type=""freeform""><timing centisecond=""0"" /><timing centisecond=""100"" /><timing centisecond=""200"" /><timing centisecond=""300"" /></timingGrid>
    <timingGrid saveID=""1"" name=""Fixed"" type=""fixed"" spacing=""50"" />
  </timingGrids>
  <tracks><track totalCentiseconds=""400"" timingGrid=""0""><channels><channel savedIndex=""0"" /></channels></track></tracks>
  <animation rows=""40"" />
</sequence>";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "pe-seq-" + Guid.NewGuid().ToString("N"));
        private readonly PreviewClass preview;
        private readonly PropClass line;
        private readonly string lms;

        public SequenceTests()
        {
            Directory.CreateDirectory(folder);
            lms = Path.Combine(folder, "song.lms");
            File.WriteAllText(lms, Lms);
            // The music file exists but is empty; the load test expects MusicFilename to point to
            // it inside the folder.
            File.WriteAllText(Path.Combine(folder, "song.mp3"), "");

            preview = new PreviewClass { Name = "Seq" + Guid.NewGuid().ToString("N") };
            line = new PropClass { Name = "Line", NodesPerString = 4 };
            PropClass arch = new PropClass { Name = "Arch", NodesPerString = 2, StartCircuit = 13 };
            // Flood is sequenced the traditional way on circuit 20, the same circuit as the Flood
            // channel in the .lms, so its row becomes a SequencePropLOR that carries that
            // channel's two effects.
            PropClass flood = new PropClass { Name = "Flood", SequenceMethod = PropSequenceMethod.Traditional, StringType = PropStringType.Traditional, StartCircuit = 20 };
            preview.props.Add(line);
            preview.props.Add(arch);
            preview.props.Add(flood);
            PropGroup group = new PropGroup { Name = "All", Arrangement = PropGroupArrangement.Horizontal };
            // The group holds Line and Arch side by side; the composite test expects a group event
            // to reach both members.
            group.UpdateProps(new[] { line, arch });
            preview.propGroups.Add(group);
            SharedObjects.previews.Add(preview);
            preview.Init();
            // The event is keyed by line.id and gives Line the 0-100 event "a" at intensity 100
            // that several tests start from.
            WriteLpe("<SeqProp id=\"" + line.id + "\" name=\"Line\"><Track><Event start=\"0\" end=\"100\" startIntensity=\"100\" endIntensity=\"100\" effect=\"a\" /></Track></SeqProp>");
        }

        public void Dispose()
        {
            SharedObjects.previews.Remove(preview);
            Directory.Delete(folder, true);
        }

        private void WriteLpe(string seqProps)
        {
            // The file always replaces the whole .lpe and carries the preview's id; callers pass
            // only the SeqProp elements.
            File.WriteAllText(Path.ChangeExtension(lms, ".lpe"), "<PixelEditorSequence version=\"1\"><PreviewClass id=\"" + preview.id + "\" Name=\"P\" /><SequenceProps>" + seqProps + "</SequenceProps></PixelEditorSequence>");
        }

        private SequenceClass Load()
        {
            SequenceClass seq = new SequenceClass(lms);
            // Load returns its warnings as one string, and an empty string means none.
            Assert.Equal(string.Empty, seq.Load());
            return seq;
        }

        private static SeqEventCollectionPE Track(SequenceClass seq, string name)
        {
            return ( (SequencePropPE)seq.SeqPropList.First(p => p.PropName == name) ).GetEventTrackPE(0);
        }

        private static string Events(SeqEventCollectionBase track)
        {
            // Each event is written as "start-end:startIntensity-endIntensity:effect" and joined
            // with spaces, for example "0-100:100-100:a".
            return string.Join(" ", track.Events.Select(e => e.Start + "-" + e.End + ":" + e.StartIntensity + "-" + e.EndIntensity + ":" + e.Effect));
        }

        private static void Calc(SequenceClass seq)
        {
            CalcIntensityData.BackgroundCalc(seq);
            // The loop polls for up to 30 s and then asserts, so a calculation that never
            // completes fails the test.
            for ( int i = 0; i < 600 && seq.IntensityDataState != IntensityDataStateEnum.Complete; ++i ) Thread.Sleep(50);
            Assert.Equal(IntensityDataStateEnum.Complete, seq.IntensityDataState);
        }

        [Fact]
        public void LoadReadsSequenceFileAndPixelEditorFile()
        {
            SequenceClass seq = Load();

            Assert.True(seq.IsLoaded);
            // 400 cs makes 40 ticks at 10 cs each. The freeform grid has 4 marks, and the fixed
            // grid with spacing 50 over 400 cs has 8.
            Assert.Equal(new object[] { 400, 40, 2, 4, 8, Path.Combine(folder, "song.mp3") }, new object[] { seq.TotalCentiseconds, seq.TotalTicks, seq.TimingGridCount, seq.TimingCount(0), seq.TimingCount(1), seq.MusicFilename });
            // The expected order has the Meta channel, then the preview's props, then the group.
            Assert.Equal(new[] { "Meta", "Line", "Arch", "Flood", "All" }, seq.SeqPropList.Select(p => p.PropName));
            Assert.Equal("0-100:100-100:a", Events(Track(seq, "Line")));
            int matchCount, eventCount;
            seq.GetSEMatchingCount(preview.props.FindByName("Flood"), out matchCount, out eventCount);
            // Flood matches one channel, which holds two effects.
            Assert.Equal(new[] { 1, 2 }, new[] { matchCount, eventCount });
        }

        [Fact]
        public void PropListFollowsTheSequenceMethodOfAProp()
        {
            SequenceClass seq = Load();
            Assert.IsType<SequencePropLOR>(seq.SeqPropList.First(p => p.PropName == "Flood"));
            preview.props.FindByName("Flood").SequenceMethod = PropSequenceMethod.PixelEditor;
            // Init after changing the method rebuilds that prop's row as a PE row and marks the
            // sequence unsaved.
            preview.Init();
            Assert.IsType<SequencePropPE>(seq.SeqPropList.First(p => p.PropName == "Flood"));
            Assert.True(seq.UnsavedChanges);

            // a closed sequence no longer follows the preview
            seq.Dispose();
            // After Dispose, Init of the preview leaves the closed sequence's list empty.
            preview.Init();
            Assert.Empty(seq.SeqPropList);
        }

        [Fact]
        public void AddReplacesTheSpanAndModifyChangesContainedEvents()
        {
            SeqEventCollectionPE track = Track(Load(), "Arch");
            track.Add(0, 200, 100, 100, "a");
            // Adding "b" over 100 to 300 trims "a" from 0-200 down to 0-100.
            track.Add(100, 300, 0, 100, "b");
            Assert.Equal("0-100:100-100:a 100-300:0-100:b", Events(track));
            // A null effect at zero clears 150 to 250. This splits "b", a ramp from 0 to 100 over
            // 200 cs, into 100-150 ending at 25 and 250-300 starting at 75.
            track.Add(150, 250, 0, 0, null);
            Assert.Equal("0-100:100-100:a 100-150:0-25:b 250-300:75-100:b", Events(track));

            // Only events lying wholly in the span change: 0-150 holds two and returns 2, while
            // 10-90 lies inside "a" and returns 0.
            Assert.Equal(2, track.Modify(0, 150, "c"));
            Assert.Equal("0-100:100-100:c 100-150:0-25:c 250-300:75-100:b", Events(track));
            Assert.Equal(0, track.Modify(10, 90, "d"));
        }

        /// <summary>
        /// The cell 0-100 holds "a" at full for 0-40 and "b" ramping from 0 to 100 over 40-100.
        /// Stretch to 200-400 doubles every time: 200-280 and 280-400. Time keeps the durations and
        /// cuts at 250, so "b" gets 10 of its 60 cs and ends at 100 × 10 / 60 = 16. Repeat places
        /// copies back to back and cuts the second at 350 the same way. Effect fills the span with
        /// the effect x.
        /// </summary>
        [Theory]
        [InlineData("stretch", 200, 400, "200-280:100-100:a 280-400:0-100:b")]
        [InlineData("time", 200, 250, "200-240:100-100:a 240-250:0-16:b")]
        [InlineData("repeat", 200, 350, "200-240:100-100:a 240-300:0-100:b 300-340:100-100:a 340-350:0-16:b")]
        [InlineData("effect", 200, 300, "200-300:100-100:x")]
        public void PasteModesPlaceTheCopiedCell(string mode, int start, int end, string expected)
        {
            SeqEventCollectionPE track = Track(Load(), "Arch");
            track.Add(0, 40, 100, 100, "a");
            track.Add(40, 100, 0, 100, "b");
            string cell = track.Events2String(0, 100);
            // The source span is cleared so only the pasted events remain to compare.
            track.Add(0, 100, 0, 0, null);

            if ( mode == "repeat" ) track.PasteCellRepeat(start, end, cell);
            else track.PasteCell(start, end, ( mode == "effect" ) ? "00^x" : cell, mode == "time");
            Assert.Equal(expected, Events(track));
        }

        [Fact]
        public void UndoAndRedoTakeATransactionAsOneStep()
        {
            SequenceClass seq = Load();
            // Disposing the transaction ends it, so both Adds become a single undo step.
            using ( seq.StartTransaction("") )
            {
                Track(seq, "Line").Add(100, 200, 100, 100, "b");
                Track(seq, "Arch").Add(0, 100, 100, 100, "c");
            }
            Assert.True(seq.UnsavedChanges);

            seq.Undo();
            Assert.Equal("0-100:100-100:a", Events(Track(seq, "Line")));
            Assert.Equal("", Events(Track(seq, "Arch")));
            // The transaction was the only undo step; the events loaded from the file are not
            // undoable.
            Assert.False(seq.HasUndoOperations);

            seq.Redo();
            Assert.Equal("0-100:100-100:a 100-200:100-100:b", Events(Track(seq, "Line")));
            Assert.Equal("0-100:100-100:c", Events(Track(seq, "Arch")));
            Assert.True(seq.HasUndoOperations);
            Assert.False(seq.HasRedoOperations);
        }

        [Fact]
        public void TimingMarksMoveWithTheirEventsAndRefuseToPassANeighbour()
        {
            SequenceClass seq = Load();
            Track(seq, "Line").Add(100, 200, 100, 100, "b");
            // Right after loading, marks are locked and moves are refused.
            Assert.False(seq.MoveTimingMark(0, 1, 150));//locked
            seq.TimingMarksLocked = false;

            // Moving mark 1 from 100 to 150 also moves the boundary between "a" and "b".
            Assert.True(seq.MoveTimingMark(0, 1, 150));
            Assert.Equal(150, seq.StartCentisecond(0, 1));
            Assert.Equal("0-150:100-100:a 150-200:100-100:b", Events(Track(seq, "Line")));
            // A move to 200, where the next mark sits, is refused and the mark stays at 150.
            Assert.False(seq.MoveTimingMark(0, 1, 200));
            Assert.Equal(150, seq.StartCentisecond(0, 1));

            seq.Undo();
            Assert.Equal(100, seq.StartCentisecond(0, 1));
            Assert.Equal("0-100:100-100:a 100-200:100-100:b", Events(Track(seq, "Line")));

            Assert.True(seq.AddTimingMark(0, 350));
            // A mark 5 cs from an existing one is refused.
            Assert.False(seq.AddTimingMark(0, 355));
            Assert.Equal(new[] { 0, 100, 200, 300, 350 }, Enumerable.Range(0, seq.TimingCount(0)).Select(i => seq.StartCentisecond(0, i)));
            // 210 lies between the marks at 200 and 300, and it is the mark at 200 that is
            // deleted.
            Assert.True(seq.DeleteTimingMark(0, 210));
            Assert.Equal(new[] { 0, 100, 300, 350 }, Enumerable.Range(0, seq.TimingCount(0)).Select(i => seq.StartCentisecond(0, i)));
            seq.Undo();
            Assert.Equal(new[] { 0, 100, 200, 300, 350 }, Enumerable.Range(0, seq.TimingCount(0)).Select(i => seq.StartCentisecond(0, i)));
            // Grid 1 is the fixed-spacing grid, which accepts neither inserts nor deletes.
            Assert.False(seq.CanInsertTiming(1));
            Assert.False(seq.CanDeleteTiming(1));
        }

        [Fact]
        public void CompositeIntensityAddsTheGroupAtTheMemberOffset()
        {
            SequenceClass seq = Load();
            Track(seq, "Line").Add(0, 100, 100, 100, WhiteEffect);
            Track(seq, "Line").Add(100, 200, 0, 100, WhiteEffect);
            Track(seq, "All").Add(200, 300, 50, 50, WhiteEffect);
            Calc(seq);

            SequencePropBase seqLine = seq.FindSeqpropByPropId(line.id);
            SequencePropBase seqArch = seq.SeqPropList.First(p => p.PropName == "Arch");
            SequencePropBase seqFlood = seq.SeqPropList.First(p => p.PropName == "Flood");
            // Ticks 5 and 9 lie in the full event (255). Tick 15 is halfway up the 100-200 ramp
            // (127). Tick 25 gets the group's 50 at 250 cs (127), and tick 35 has nothing (0).
            Assert.Equal(new byte[] { 255, 255, 127, 127, 0 }, new[] { 5, 9, 15, 25, 35 }.Select(tick => seqLine.GetCompositeIntensity(0, tick)));
            // Line's own events leave Arch dark at tick 5. The group event lights Arch's channels
            // 0 and 5 at tick 25.
            Assert.Equal(new byte[] { 0, 127, 127, 0 }, new[] { seqArch.GetCompositeIntensity(0, 5), seqArch.GetCompositeIntensity(0, 25), seqArch.GetCompositeIntensity(5, 25), seqArch.GetCompositeIntensity(0, 35) });
            // These values come from the .lms effects: full from 0 to 100, then a ramp from 0 to
            // 100 over 100-200, which is at 50 (127) at 150 cs, and nothing after 200.
            Assert.Equal(new byte[] { 255, 127, 0 }, new[] { 5, 15, 25 }.Select(tick => seqFlood.GetCompositeIntensity(0, tick)));
        }

        [Fact]
        public void SaveAndReloadGiveBackTheSameSequence()
        {
            SequenceClass seq = Load();
            Track(seq, "Arch").Add(50, 150, 0, 100, "b");
            seq.SeqPropList.First(p => p.PropName == "Line").ShowInGrid = false;
            seq.PlaybackBrightness = 55;
            seq.DragEventsWithTimings = false;
            seq.AddTimingMark(0, 250);
            seq.SavePEFile();
            Assert.True(seq.PEBackupExists());
            // Saving keeps .lms content that the code does not edit, such as the animation
            // element.
            Assert.Contains("<animation rows=\"40\"", File.ReadAllText(lms));
            Assert.Contains("timing centisecond=\"250\"", File.ReadAllText(seq.SaveSEBackup()));

            SequenceClass again = Load();
            Assert.Equal("0-100:100-100:a", Events(Track(again, "Line")));
            Assert.Equal("50-150:0-100:b", Events(Track(again, "Arch")));
            Assert.False(again.SeqPropList.First(p => p.PropName == "Line").ShowInGrid);
            // Adding the mark at 250 makes five marks, 0, 100, 200, 250 and 300, so index 3 is
            // 250.
            Assert.Equal(new object[] { 55, false, 5, 250 }, new object[] { again.PlaybackBrightness, again.DragEventsWithTimings, again.TimingCount(0), again.StartCentisecond(0, 3) });
            Assert.False(again.UnsavedChanges);
        }

        [Fact]
        public void IntensityFileHoldsChannelRangesAndIntensities()
        {
            SequenceClass seq = Load();
            Track(seq, "Line").Add(0, 100, 100, 100, WhiteEffect);
            Calc(seq);
            seq.WriteIntensityFile();

            // The reader is set to UTF-16 to match the prop names, which are read below as Unicode
            // bytes.
            using ( BinaryReader reader = new BinaryReader(File.OpenRead(seq.BlobFilename), System.Text.Encoding.Unicode) )
            {
                // The header's third value equals the 40 ticks, and the fourth equals the two prop
                // blocks the loop reads.
                Assert.Equal(new[] { 1, 10, 40, 2 }, new[] { reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32() });
                List<string> ranges = new List<string>();
                for ( int prop = 0; prop < 2; ++prop )
                {
                    // Each name is length-prefixed: an int byte count followed by the UTF-16
                    // bytes.
                    string name = System.Text.Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadInt32()));
                    int count = reader.ReadInt32();
                    // Each range record holds two ints, a byte, then two shorts for the start
                    // circuit and the channel count. This gives 1+12 for Line and 13+6 for Arch.
                    for ( int r = 0; r < count; ++r ) ranges.Add(name + " " + reader.ReadInt32() + "/" + reader.ReadInt32() + "/" + reader.ReadByte() + "/" + reader.ReadInt16() + "+" + reader.ReadInt16());
                }
                Assert.Equal(new[] { "Line 1/0/1/1+12", "Arch 1/0/1/13+6" }, ranges);
                // ReadBytes returns only what remains, so a length of 40 × 18 shows one byte per
                // channel per tick and nothing after.
                byte[] ticks = reader.ReadBytes(100000);
                Assert.Equal(40 * 18, ticks.Length);
                // The index is tick × 18 + channel. At tick 9, offset 11 is Line's last channel,
                // which is lit, and offset 12 is Arch's first, which is dark. Tick 10 (100 cs) is
                // past the event.
                Assert.Equal(new byte[] { 255, 255, 0, 0 }, new[] { 0, 9 * 18 + 11, 9 * 18 + 12, 10 * 18 }.Select(i => ticks[i]));
            }
        }

        [Fact]
        public void LoadReportsMissingFilesAndPropsThePreviewLacks()
        {
            Assert.StartsWith("Cannot find LOR file", new SequenceClass(Path.Combine(folder, "none.lms")).Load());
            // The copied .lms has no .lpe beside it, which produces the second message.
            File.Copy(lms, Path.Combine(folder, "other.lms"));
            Assert.StartsWith("Cannot find Pixel Editor file", new SequenceClass(Path.Combine(folder, "other.lms")).Load());

            WriteLpe("<SeqProp id=\"gone\" name=\"Ghost\" />");
            SequenceClass seq = new SequenceClass(lms);
            string warnings = seq.Load();
            Assert.Contains("not in the preview", warnings);
            Assert.EndsWith(": Ghost", warnings);
            // The sequence is marked unsaved after loading, alongside the warning about the
            // missing prop.
            Assert.True(seq.UnsavedChanges);
        }
    }
}

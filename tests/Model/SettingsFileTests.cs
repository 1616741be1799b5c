/*
 * Round trips through the static SharedObjects settings file (previews with props, groups and
 * views, and palettes), plus the recent-files list and recovery from a malformed file. The
 * constructor points the settings file into a temp folder, turns saving on, registers the previews
 * and palettes collections and clears them; Dispose clears them again and deletes the folder.
 * Every class that touches SharedObjects joins the "SharedObjects" collection, and xUnit runs
 * tests of one collection one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using FenbeVio;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.Model
{
    /// <summary>Everything that uses the static SharedObjects runs in this collection.</summary>
    [CollectionDefinition("SharedObjects")]
    public class SharedObjectsCollection
    {
    }

    [Collection("SharedObjects")]
    public class SettingsFileTests : IDisposable
    {
        /// <summary>
        /// This list is not registered with SharedObjects; it is only cleared with the others.
        /// </summary>
        private readonly MRUFileCollection mru = new MRUFileCollection();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pe-model-" + Guid.NewGuid().ToString("N"));

        public SettingsFileTests()
        {
            Directory.CreateDirectory(folder);
            // Save, Load and Reset all use this path, a file inside the temp folder.
            SharedObjects.SharedXmlFileName = Path.Combine(folder, "SelroVoData.xml");
            SharedObjects.SaveSettings = true;
            SharedObjects.AddCollection(SharedObjects.previews);
            SharedObjects.AddCollection(SharedObjects.palettes);
            // Each test starts from empty collections, whatever earlier tests left behind.
            ClearAll();
        }

        public void Dispose()
        {
            ClearAll();
            Directory.Delete(folder, true);
        }

        private void ClearAll()
        {
            SharedObjects.previews.ClearCollection();
            SharedObjects.palettes.ClearCollection();
            mru.ClearCollection();
        }

        /// <summary>A preview with a line prop, a matrix prop and a group of both, registered in SharedObjects</summary>
        private static PreviewClass BuildPreview()
        {
            PreviewClass preview = new PreviewClass { Name = "Yard", BackgroundFile = "yard.png", AspectRatio = 1.5 };
            // Eave has 10 RGB nodes from circuit 1, turned 90 degrees and moved to x = -0.5;
            // Matrix has 4 strings of 5 nodes from circuit 31 on network 1, unit 2, with half
            // scale at x = 0.5.
            PropClass line = new PropClass { Name = "Eave", NodesPerString = 10, ColorOrder = "GRB", offsetX = -0.5, Rotation = 90 };
            PropClass matrix = new PropClass { Name = "Matrix", ShapeType = PropShapeType.Matrix, StringCount = 4, NodesPerString = 5,
                                               Network = 1, Unit = 2, StartCircuit = 31, offsetX = 0.5, ScaleX = 0.5 };
            preview.props.Add(line);
            preview.props.Add(matrix);
            PropGroup group = new PropGroup { Name = "All", Arrangement = PropGroupArrangement.Horizontal };
            group.UpdateProps(new[] { line, matrix });
            preview.propGroups.Add(group);
            // The view "Eaves" lists only the line prop's id.
            preview.propViews.SetView("Eaves", new List<string> { line.id });
            SharedObjects.previews.Add(preview);
            // Init runs after the preview joins the shared list and fills in the node buffer
            // positions, screen coordinates and boundaries asserted later.
            preview.Init();
            return preview;
        }

        private static string Describe(PropClass prop)
        {
            // Boundaries, then each node's buffer position, first screen coordinate and channel
            // strings; equal descriptions before and after loading show geometry and channels are
            // rebuilt the same.
            return prop.Name + " " + prop.propBoundaryLeft + " " + prop.propBoundaryRight + " " + prop.propBoundaryBottom + " " + prop.propBoundaryTop + ": " +
                string.Join(" ", prop.NodeList.Select(n => n.BufferX + "," + n.BufferY + "@" + n.ScreenCoords[0].ScreenX + "," + n.ScreenCoords[0].ScreenY + "=" +
                    string.Join("/", n.Channels.Select(c => SequenceClass.Channel2String(c)))));
        }

        [Fact]
        public void PreviewWithPropsAndGroupSurvivesSettingsFile()
        {
            PreviewClass saved = BuildPreview();
            string[] savedProps = saved.props.ObjecList().Select(Describe).ToArray();

            SharedObjects.Save();
            SharedObjects.previews.ClearCollection();
            // Load returns true when the file was read; the preview must come back from the file,
            // not from memory.
            Assert.True(SharedObjects.Load());

            PreviewClass loaded = SharedObjects.previews.FindByName("Yard");
            Assert.Equal(saved.id, loaded.id);
            Assert.Equal(1.5, loaded.AspectRatio);
            Assert.Equal(savedProps, loaded.props.ObjecList().Select(Describe).ToArray());

            PropClass line = loaded.props.FindByName("Eave");
            PropClass matrix = loaded.props.FindByName("Matrix");
            //line: 10 RGB nodes from circuit 1, turned upright at x = -0.5
            Assert.Equal(30, line.TotalChannels());
            Assert.Equal(1, line.offsetR);
            // The tenth node's first channel is circuit 28, from 1 + 9 × 3.
            Assert.Equal("1000001028", SequenceClass.Channel2String(line.NodeList[9].Channels[0]));
            Assert.Equal(-0.5f, line.propBoundaryLeft, 3);
            Assert.Equal(-0.45f, line.propBoundaryBottom, 3);
            Assert.Equal(0.45f, line.propBoundaryTop, 3);
            //matrix: 4 strings of 5 nodes from circuit 31 on network 1, unit 2, half width at x = 0.5
            PropNodeClass last = matrix.NodeList.Last();
            // The last node sits at buffer (3, 4): string 4 of 4 and node 5 of 5, counted from
            // zero.
            Assert.Equal(new[] { 3, 4 }, new[] { last.BufferX, last.BufferY });
            // Its third channel is circuit 90, from 31 + 4 × 5 × 3 − 1.
            Assert.Equal("1001002090", SequenceClass.Channel2String(last.Channels[2]));
            Assert.Equal(new[] { 0.3125f, 0.6875f, -0.4f, 0.4f },
                         new[] { matrix.propBoundaryLeft, matrix.propBoundaryRight, matrix.propBoundaryBottom, matrix.propBoundaryTop });

            PropGroup group = loaded.propGroups.FindByName("All");
            Assert.Equal(new[] { line, matrix }, group.GetPropList());
            Assert.Equal(new[] { 14, 5 }, new[] { group.BufferWi, group.BufferHt });
            // In the group, the matrix's channels start after the line's 30.
            Assert.Equal(30, group.ChannelOffset(matrix));
            Assert.Equal(new[] { group }, loaded.GetParentGroups(matrix));
            Assert.True(loaded.propViews.HasPropId("Eaves", line.id));
            Assert.False(loaded.propViews.HasPropId("Eaves", matrix.id));
        }

        [Fact]
        public void PaletteSurvivesSettingsFile()
        {
            PaletteClass palette = new PaletteClass { Name = "Warm", StartEndColors = true };
            palette.AddEntry(Color.Red, Color.Orange, true);
            palette.AddEntry(Color.Blue, Color.Blue, false);
            SharedObjects.palettes.Add(palette);

            SharedObjects.Save();
            ClearAll();
            Assert.True(SharedObjects.Load());

            // Palettes are compared by their serialized string, which includes every entry and its
            // flag.
            Assert.Equal(palette.Palette2String(), SharedObjects.palettes.FindByName("Warm").Palette2String());
        }

        [Fact]
        public void RecentFilesKeepEightNewestAndShortenLongPaths()
        {
            // Nine files are added, one more than the list keeps.
            for (int i = 1; i <= 9; i++)
            {
                mru.AddFile("/seq/" + i + ".lms");
            }
            Assert.Equal(8, mru.Count);
            Assert.Equal("/seq/9.lms", mru.GetEntry(0));
            // The newest file is entry 0; /seq/1.lms was dropped as the oldest.
            Assert.Equal("/seq/2.lms", mru.GetEntry(7));

            string shortPath = mru.ShortenPathname("/home/user/Sequences/Christmas 2026/Front yard/carol.lms", 30);
            // The result keeps the root and as many trailing parts as fit in 30 characters: this
            // one is 25, and adding the next folder up would pass 30.
            Assert.Equal("/.../Front yard/carol.lms", shortPath);
            // Paths already within the limit come back unchanged.
            Assert.Equal("/seq/1.lms", mru.ShortenPathname("/seq/1.lms", 30));
        }

        [Theory]
        [InlineData("<PixelEditorSettings><Previews><PreviewClass id=\"p1\" Name=\"Yard\"")]
        [InlineData("<PixelEditorSettings><Previews><PreviewClass id=\"p1\" Name=\"Yard\" AspectRatio=\"wide\" /></Previews></PixelEditorSettings>")]
        public void MalformedSettingsFileThrowsAndResetKeepsBackup(string content)
        {
            // One case is truncated XML, the other is well-formed but has a non-numeric
            // AspectRatio.
            File.WriteAllText(SharedObjects.SharedXmlFileName, content);

            // Load throws on both rather than returning false.
            Assert.ThrowsAny<Exception>(() => SharedObjects.Load());
            // Reset returns the path of a copy of the bad file and empties the previews; a later
            // Load succeeds without bringing any preview back.
            string backup = SharedObjects.Reset();

            Assert.Equal(content, File.ReadAllText(backup));
            Assert.Empty(SharedObjects.previews.ObjecList());
            Assert.True(SharedObjects.Load());
            Assert.Empty(SharedObjects.previews.ObjecList());
        }
    }
}

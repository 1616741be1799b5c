/*
 * Runs the Pixel Editor's main window as a user would. Each test starts the program through
 * ProgramRun on its own temporary data folder, then acts on Form1 with menu clicks, keys and
 * scripted dialog answers. It then checks tabs, menu states, messages and the files the program
 * wrote. WriteSequence builds a small sequence and .lpe pair tied to the preview id that
 * AddPreview returns. The SharedObjects collection keeps these tests from running in parallel with
 * other tests of that collection, and Dispose puts PIXELEDITOR_DATA back and deletes the folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LORACTIVATIONLib;
using Xunit;

namespace PixelEditor.Tests.App
{
    /// <summary>The main window as a user starts, uses and restarts it (under Xvfb).</summary>
    [Collection("SharedObjects")]
    public class AppTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder; the N
        /// format gives the 32 hex digits with no hyphens.
        /// </summary>
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pe-app-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read once when the instance is built so Dispose can write it back; a null here (the
        /// variable was unset) removes the variable again.
        /// </summary>
        private readonly string oldDataFolder = Environment.GetEnvironmentVariable("PIXELEDITOR_DATA");

        /// <summary>
        /// The effect texts go to AddEvent and are expected back from Events unchanged, so the
        /// expected lists compare them character for character.
        /// </summary>
        private const string Red = "colorwash:FFFF0000,FFFF0000,1;0:full|full";
        private const string Blue = "colorwash:FF0000FF,FF0000FF,1;0:full|full";
        private const string RedEffect = Red + "#" + Red + "#Left,0,0,Normal,0";
        private const string BlueEffect = Blue + "#" + Blue + "#Left,0,0,Normal,0";

        // a Sequence Editor sequence (10 s, a timing mark every 0.5 s, with its music if named) and its Pixel Editor file, on the preview of that id
        private string WriteSequence(string previewId, string music = "")
        {
            // The tab and the Unsaved Changes prompt both name this file, so the tests expect
            // "Song.lms".
            string folder = Path.Combine(dataFolder, "Sequences");
            Directory.CreateDirectory(folder);
            string lms = Path.Combine(folder, "Song.lms");
            // Times here are centiseconds: 1000 is the 10 s track and spacing 50 the half-second
            // mark; timingGrid="0" on the track points at the grid whose saveID is 0.
            File.WriteAllText(lms, "<?xml version=\"1.0\" encoding=\"utf-8\"?><sequence saveFileVersion=\"14\" musicFilename=\"" + music + "\"><channels /><timingGrids>" +
                "<timingGrid saveID=\"0\" name=\"Fixed\" type=\"fixed\" spacing=\"50\" /></timingGrids>" +
                "<tracks><track totalCentiseconds=\"1000\" timingGrid=\"0\"><channels /></track></tracks></sequence>");
            // ChangeExtension puts Song.lpe beside Song.lms, and its PreviewClass id is the id
            // that AddPreview returned.
            File.WriteAllText(Path.ChangeExtension(lms, ".lpe"), "<PixelEditorSequence version=\"1\"><PreviewClass id=\"" + previewId +
                "\" Name=\"Yard\" /><SequenceProps /></PixelEditorSequence>");
            return lms;
        }

        public void Dispose()
        {
            // Restored before the delete, so a delete that throws still leaves the variable as it
            // was for the next test.
            Environment.SetEnvironmentVariable("PIXELEDITOR_DATA", oldDataFolder);
            if (Directory.Exists(dataFolder))
            {
                // Recursive, because the run leaves subfolders such as Sequences and PixelEditor.
                Directory.Delete(dataFolder, true);
            }
        }

        [Fact]
        public void TitleShowsTheRefusedLicenceLevelAndSaveIntensityStaysDisabled()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                // The licence level comes last in the title, after a space, spelled as Activation
                // names it.
                Assert.EndsWith(" " + new Activation().FeatureLevelName, run.Form1.Title);

                run.Form1.Open(WriteSequence(run.Form1.AddPreview("Yard")));

                Assert.Equal(new[] { "Song.lms" }, run.Form1.Tabs);
                Assert.True(run.Form1.IsEnabled("saveToolStripMenuItem"));
                // Save is on for the open sequence while Save Intensity stays off at this licence
                // level.
                Assert.False(run.Form1.IsEnabled("saveIntensityStripMenuItem"));
            }
        }

        [Fact]
        public void SettingsRecentFilesPlaybackLocationAndWindowSurviveARestart()
        {
            string sequence;
            // Set in the first run and expected exactly in the second.
            Rectangle bounds = new Rectangle(60, 40, 700, 500);

            // Closing the first run must write the settings file (checked below) that the second
            // run reads when it starts.
            using (ProgramRun first = ProgramRun.Start(dataFolder))
            {
                Assert.True(first.Form1.WelcomeShown);
                Assert.True(first.Form1.IsChecked("displayPreviewOnMainWindowToolStripMenuItem"));
                // Switches playback preview from the main window to none; the second run expects
                // both checks flipped.
                first.Form1.Click("noPreviewOnPlaybackToolStripMenuItem");
                sequence = WriteSequence(first.Form1.AddPreview("Yard"));
                first.Form1.AddRecentFile(sequence);
                first.Form1.Bounds = bounds;
            }

            Assert.True(File.Exists(Path.Combine(dataFolder, "PixelEditor", "SelroVoData.xml")));

            using (ProgramRun second = ProgramRun.Start(dataFolder))
            {
                Assert.False(second.Form1.WelcomeShown);
                Assert.True(second.Form1.IsChecked("noPreviewOnPlaybackToolStripMenuItem"));
                Assert.False(second.Form1.IsChecked("displayPreviewOnMainWindowToolStripMenuItem"));
                Assert.Equal(new[] { sequence }, second.Form1.RecentFiles);
                Assert.Contains("Yard", second.Form1.PreviewNames);
                Assert.Equal(bounds, second.Form1.Bounds);

                // Opening the remembered file by its place in the recent list gives the same tab
                // as Open does.
                second.Form1.ClickRecentFile(0);
                Assert.Equal(new[] { "Song.lms" }, second.Form1.Tabs);
            }
        }

        [Fact]
        public void SaveAsWritesACopyAndCloseAsksToSaveTheChanges()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                string lms = WriteSequence(run.Form1.AddPreview("Yard"));
                string copy = Path.Combine(Path.GetDirectoryName(lms), "Copy.lms");
                string lpe = Path.ChangeExtension(lms, ".lpe"), copyLpe = Path.ChangeExtension(copy, ".lpe");
                run.Form1.Open(lms);
                // Large marks the tab as changed (" *") and is saved as WaveHeight="3"; small is
                // saved as "1", as the later asserts show.
                run.Form1.Click("largeToolStripMenuItem");
                Assert.Equal(new[] { "Song.lms *" }, run.Form1.Tabs);

                // Each extra string answers the next dialog as "title: answer"; saving the copy
                // clears the star, yet the tab stays on Song.lms.
                run.Form1.Click("saveCopyToolStripMenuItem", "Save Copy: " + copy);
                Assert.Equal(new[] { "Song.lms" }, run.Form1.Tabs);
                Assert.Equal(File.ReadAllText(lms), File.ReadAllText(copy));
                Assert.Contains("WaveHeight=\"3\"", File.ReadAllText(copyLpe));
                // The two .lpe files match, so saving the copy also wrote the tab's own .lpe with
                // the large wave height.
                Assert.Equal(File.ReadAllText(lpe), File.ReadAllText(copyLpe));

                // No leaves the file as it was
                run.Form1.Click("smallToolStripMenuItem");
                run.Form1.Click("closeToolStripMenuItem", "Unsaved Changes: No");
                Assert.Empty(run.Form1.Tabs);
                Assert.Contains("WaveHeight=\"3\"", File.ReadAllText(lpe));

                // Yes saves the tab's own file
                run.Form1.Open(lms);
                run.Form1.Click("smallToolStripMenuItem");
                run.Form1.Click("closeToolStripMenuItem", "Unsaved Changes: Yes");
                Assert.Empty(run.Form1.Tabs);
                Assert.Contains("WaveHeight=\"1\"", File.ReadAllText(lpe));
                Assert.Contains("WaveHeight=\"3\"", File.ReadAllText(copyLpe));
                // Both closes asked the same question, with the file name in quotes.
                Assert.Equal(2, run.Form1.Messages.Count(m => m == "Unsaved Changes: Save changes to \"Song.lms\" before closing?"));
            }
        }

        [Fact]
        public void ThumbnailEffectCopiedAndPastedOntoACellGivesThatEffect()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                run.Form1.Open(WriteSequence(run.Form1.AddPreview("Yard")));
                // These two events fill Line from 0 to 200, so the cell clicked at 250 is empty;
                // the expected paste span 250-300 is one step of the 50-centisecond grid.
                run.Form1.AddEvent("Line", 0, 100, RedEffect);
                run.Form1.AddEvent("Line", 100, 200, BlueEffect);

                // an empty cell of Line, S (select effect): the left window shows the effects of the props like Line, the first at the top left
                run.Form1.ClickCell(0, 250);
                run.Form1.Key(Keys.S);
                // A point near the top left corner of the window, so inside the first thumbnail,
                // which the test expects to be the red event at 0-100.
                run.Form1.CopyThumbnail(2, 2);
                run.Form1.ClickCell(1, 250);
                run.Form1.Key(Keys.V | Keys.Control);

                // Row 1 is the prop Arch; the paste is expected to give it exactly the red effect
                // text and nothing else.
                Assert.Equal(new[] { "250-300:" + RedEffect }, run.Form1.Events("Arch"));
            }
        }

        [Fact]
        public void WaveformFollowsTheChosenSizeAndTheMusic()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                // 10 s of music: a full-scale square wave, silent after 5 s
                string lms = WriteSequence(run.Form1.AddPreview("Yard"), "song.wav");
                // The header below is plain 16-bit mono PCM at 8000 Hz: byte rate 8000 × 2 =
                // 16000, block align 2, and 160000 data bytes = 80000 samples = 10 s; the RIFF
                // size is that plus the 36 header bytes after it.
                const int rate = 8000;
                using (BinaryWriter wav = new BinaryWriter(File.Create(Path.Combine(Path.GetDirectoryName(lms), "song.wav"))))
                {
                    wav.Write(Encoding.ASCII.GetBytes("RIFF"));
                    wav.Write(36 + rate * 20);
                    wav.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                    wav.Write(16);
                    wav.Write((short)1);
                    wav.Write((short)1);
                    wav.Write(rate);
                    wav.Write(rate * 2);
                    wav.Write((short)2);
                    wav.Write((short)16);
                    wav.Write(Encoding.ASCII.GetBytes("data"));
                    wav.Write(rate * 20);
                    for (int i = 0; i < rate * 10; i++)
                    {
                        // Ten samples at +32767 then ten at -32767 give a 400 Hz square wave (20
                        // samples a period) up to sample 40000, 5 s in; zeros follow.
                        wav.Write((short)(i >= rate * 5 ? 0 : i % 20 < 10 ? short.MaxValue : -short.MaxValue));
                    }
                }
                run.Form1.Open(lms);
                // By default there are 80 pixels of waveform under a 20-pixel timeline; small
                // gives 40, large 140 and hide none.
                Assert.Equal(20 + 80, run.Form1.TimelineHeight);

                run.Form1.Click("smallToolStripMenuItem");
                Assert.Equal(20 + 40, run.Form1.TimelineHeight);
                run.Form1.Click("largeToolStripMenuItem");
                Assert.Equal(20 + 140, run.Form1.TimelineHeight);
                // a peak of the loud half reaches from the middle to a pixel of the edges; the silent half draws nothing
                Assert.Equal(new[] { 2 * 68 + 1, 0 }, run.Form1.WaveformHeights(250, 750));
                run.Form1.Click("hideToolStripMenuItem");
                Assert.Equal(20, run.Form1.TimelineHeight);
            }
        }

        [Fact]
        public void ManagePreviewsAddsRenamesAndDeletesPreviewsOfTheSettingsFile()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                // The script adds Front, then tries Front again, which is refused and the message
                // box answered with OK. It tries a blank name, refused with an Error box. It
                // renames to Back, then adds Side and deletes it.
                run.Form1.Click("managePreviewsToolStripMenuItem",
                    "Manage Previews: buttonAdd", "Add Preview: Front",
                    "Manage Previews: buttonAdd", "Add Preview: Front", "Add Preview: OK",
                    "Manage Previews: buttonAdd", "Add Preview:  ", "Error: OK",
                    "Manage Previews: buttonRename", "Rename Preview: Back",
                    "Manage Previews: buttonAdd", "Add Preview: Side",
                    "Manage Previews: buttonDelete", "Delete Preview: Yes",
                    "Manage Previews: buttonClose");

                Assert.Equal(new[] { "Add Preview: That name is already in use.", "Error: Name cannot be empty!", "Delete Preview: Delete the preview \"Side\"?" },
                             run.Form1.Messages);
                // Only the renamed preview remains, and the settings file on disk already holds
                // it, with neither other name, before any restart.
                Assert.Equal(new[] { "Back" }, run.Form1.PreviewNames);
                string settings = File.ReadAllText(Path.Combine(dataFolder, "PixelEditor", "SelroVoData.xml"));
                Assert.Contains("Name=\"Back\"", settings);
                Assert.DoesNotContain("Front", settings);
                Assert.DoesNotContain("Side", settings);
            }
        }

        [Fact]
        public void SavedPalettesRenamesAndDeletesPalettes()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                // AddPalette makes the two palettes that the dialog then works on; each list
                // selection is given as "listBoxPalettes=name".
                run.Form1.AddPalette("Warm");
                run.Form1.AddPalette("Old");
                run.Form1.Click("listOfPalettesToolStripMenuItem",
                    "Saved Palettes: listBoxPalettes=Warm", "Saved Palettes: buttonRename", "Rename Palette: Sunset",
                    "Saved Palettes: listBoxPalettes=Old", "Saved Palettes: buttonDelete", "Delete Palette: Yes",
                    "Saved Palettes: buttonClose");

                Assert.Equal(new[] { "Sunset" }, run.Form1.PaletteNames);
            }
        }

        [Fact]
        public void AboutShowsProductVersionAndTheRefusedLicence()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                run.Form1.Click("aboutToolStripMenuItem", "About Pixel Editor: OK");

                // Splitting on \n and trimming \r reads the text the same way with CRLF or LF line
                // ends.
                string[] about = run.Form1.Messages.Single().Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
                // IntPtr.Size is 8 in a 64-bit process, so the first line reads "(64-bit)" there
                // and "(32-bit)" in a 32-bit one.
                Assert.Equal("About Pixel Editor: Pixel Editor (" + IntPtr.Size * 8 + "-bit)", about[0]);
                // The registered name is empty, so that line ends in ": " with nothing after it.
                Assert.Equal(new[] { "Version: 1.0.0", "Copyright © ZenriVel 2015", new Activation().FeatureLevelName + " Edition", "Registered to: " },
                             about.Skip(1).Take(4));
            }
        }
    }
}

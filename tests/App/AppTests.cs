using System;
using System.Drawing;
using System.IO;
using LORACTIVATIONLib;
using Xunit;

namespace PixelEditor.Tests.App
{
    /// <summary>The main window as a user starts, uses and restarts it (under Xvfb).</summary>
    [Collection("SharedObjects")]
    public class AppTests : IDisposable
    {
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pe-app-" + Guid.NewGuid().ToString("N"));
        private readonly string oldDataFolder = Environment.GetEnvironmentVariable("PIXELEDITOR_DATA");

        // a Sequence Editor sequence and its Pixel Editor file, on the preview of that id
        private string WriteSequence(string previewId)
        {
            string folder = Path.Combine(dataFolder, "Sequences");
            Directory.CreateDirectory(folder);
            string lms = Path.Combine(folder, "Song.lms");
            File.WriteAllText(lms, "<?xml version=\"1.0\" encoding=\"utf-8\"?><sequence saveFileVersion=\"14\"><channels /><timingGrids>" +
                "<timingGrid saveID=\"0\" name=\"Fixed\" type=\"fixed\" spacing=\"50\" /></timingGrids>" +
                "<tracks><track totalCentiseconds=\"1000\" timingGrid=\"0\"><channels /></track></tracks></sequence>");
            File.WriteAllText(Path.ChangeExtension(lms, ".lpe"), "<PixelEditorSequence version=\"1\"><PreviewClass id=\"" + previewId +
                "\" Name=\"Yard\" /><SequenceProps /></PixelEditorSequence>");
            return lms;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PIXELEDITOR_DATA", oldDataFolder);
            if (Directory.Exists(dataFolder))
            {
                Directory.Delete(dataFolder, true);
            }
        }

        [Fact]
        public void TitleShowsTheRefusedLicenceLevelAndSaveIntensityStaysDisabled()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                Assert.EndsWith(" " + new Activation().FeatureLevelName, run.Form1.Title);

                run.Form1.Open(WriteSequence(run.Form1.AddPreview("Yard")));

                Assert.Equal(new[] { "Song.lms" }, run.Form1.Tabs);
                Assert.True(run.Form1.IsEnabled("saveToolStripMenuItem"));
                Assert.False(run.Form1.IsEnabled("saveIntensityStripMenuItem"));
            }
        }

        [Fact]
        public void ControlLightsTurnsTheLinkOnAndOff()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                Assert.False(run.Form1.ControllingLights);
                run.Form1.Click("controlLightstToolStripMenuItem");
                Assert.True(run.Form1.ControllingLights);
                run.Form1.Click("controlLightstToolStripMenuItem");
                Assert.False(run.Form1.ControllingLights);
            }
        }

        [Fact]
        public void SettingsRecentFilesPlaybackLocationAndWindowSurviveARestart()
        {
            string sequence;
            Rectangle bounds = new Rectangle(60, 40, 700, 500);

            using (ProgramRun first = ProgramRun.Start(dataFolder))
            {
                Assert.True(first.Form1.WelcomeShown);
                Assert.True(first.Form1.IsChecked("displayPreviewOnMainWindowToolStripMenuItem"));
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

                second.Form1.ClickRecentFile(0);
                Assert.Equal(new[] { "Song.lms" }, second.Form1.Tabs);
            }
        }
    }
}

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

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PIXELEDITOR_DATA", oldDataFolder);
            if (Directory.Exists(dataFolder))
            {
                Directory.Delete(dataFolder, true);
            }
        }

        [Fact]
        public void TitleShowsTheRefusedLicenceLevel()
        {
            using (ProgramRun run = ProgramRun.Start(dataFolder))
            {
                Assert.EndsWith(" " + new Activation().FeatureLevelName, run.Form1.Title);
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
            string sequence = Path.Combine(dataFolder, "Sequences", "Song.lms");
            Rectangle bounds = new Rectangle(60, 40, 700, 500);

            using (ProgramRun first = ProgramRun.Start(dataFolder))
            {
                Assert.True(first.Form1.WelcomeShown);
                Assert.True(first.Form1.IsChecked("displayPreviewOnMainWindowToolStripMenuItem"));
                first.Form1.Click("noPreviewOnPlaybackToolStripMenuItem");
                first.Form1.AddRecentFile(sequence);
                first.Form1.AddPreview("Yard");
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
            }
        }
    }
}

/*
 * Main editor window. It keeps one tab per open sequence file and sends menu commands, keys,
 * mouse-wheel input, timer ticks and OpenGL painting to the sequence control in the selected tab,
 * which is held in CurrentSeqTabCtl. Form1_Load sets up the user folders, moves the old settings
 * file if one exists, registers the shared collections before loading them, reads activation data
 * and starts the dispatch timer. openFile creates the tab, checks that the sequence loaded and
 * records the file in the recent-files list. Form1_FormClosing asks about unsaved changes in each
 * tab before it saves settings and stops the timer.
 */
using LORDotNetShared;
using FenbeVio;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace SelroVo
{
    public partial class Form1 : FormBase
    {
        /// <summary>
        /// Load flag for each GL view: index 0 is glControl1 and index 1 is glControl2. gl_Load
        /// sets the flag, and each Paint handler draws nothing until its own flag is set.
        /// </summary>
        private bool[] GL_loaded = new bool[2] { false, false };

        /// <summary>
        /// Drives effect animation. Each tick goes either to the effect dialog or to the current
        /// sequence tab.
        /// </summary>
        private MultimediaTimer dispatchTimer;
        /// <summary>
        /// One effect dialog shared by every sequence tab. It is also registered as a shared
        /// collection, so its settings are saved with the other shared data.
        /// </summary>
        private FormEffectSettings effectDialog = new FormEffectSettings();
        private ZenteTro.MRUFileCollection mruFiles = new ZenteTro.MRUFileCollection();
        /// <summary>
        /// Becomes false when the shared settings file gave no data. Form1_Shown then opens the
        /// welcome window once.
        /// </summary>
        private bool settingsExists = true;

        private LORACTIVATIONLib.enumFeatureLevel RALLEREXFeatureLevel;
        private string RALLEREXFeatureLevelName;
        private string RALLEREXLicenseHolder;
        private string RALLEREXAppVersion;
        /// <summary>
        /// Set from activation in Form1_Load. It controls whether "Save Intensity Data" can be
        /// enabled.
        /// </summary>
        private bool RALLEREXSupportIntensityFiles;

        private FormPreviewPlay playbackForm = new FormPreviewPlay();
        /// <summary>
        /// Starts from the stored registry value. The PlaybackLocation property writes each change
        /// back.
        /// </summary>
        private PlaybackLocationEnum m_PlaybackLocation = PE_Registry.PlaybackLocation;

        /// <summary>
        /// Re-entry flag for dispatchTimer_Elapsed: 1 while a tick is being handled, 0 otherwise.
        /// </summary>
        private int m_usingTimer = 0;
        /// <summary>
        /// Sequence control of the selected tab, or null when no tab is open or the tab was just
        /// closed.
        /// </summary>
        private PE_SequenceTab_Control CurrentSeqTabCtl;
        /// <summary>
        /// Effect name last found under the mouse in glControl1. The first context menu's Copy item
        /// uses it.
        /// </summary>
        private string m_LastEffect = string.Empty;

        public Form1()
        {
            InitializeComponent();

            // Light control follows the menu check state from the start. A later connection
            // failure unchecks the menu item through CommClient_ConnectionFailure.
            CommClient.AppIdentity = "Pixel Editor";
            CommClient.Enabled = controlLightstToolStripMenuItem.Checked;
            CommClient.ConnectionFailure += CommClient_ConnectionFailure;

            // No tabs exist yet, so this disables the sequence and save menu items.
            // RALLEREXSupportIntensityFiles is still false at this point.
            EnableMenuItems();

            for (int i = 0; i < GL_loaded.Length; i++)
            {
                GL_loaded[i] = false;
            }
        }

        private string GetAppVersion()
        {
            Version v = new Version(Application.ProductVersion);
            return String.Format("{0}.{1}.{2}", v.Major, v.Minor, v.Revision);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The playback form gets a reference to this window before it can be shown.
            playbackForm.MainWindow = this;
            if (PlaybackLocation == PlaybackLocationEnum.SeparateWindow)
            {
                playbackForm.Show();
            }

            // Both folders come from the LORPath helper. The user-data folder holds the
            // PixelEditor folder, and the sequences folder becomes the Open dialog's starting
            // folder.
            LORCOMMONUTILSLib.LORPath path = new LORCOMMONUTILSLib.LORPath();
            string lorFolder = path[LORCOMMONUTILSLib.enumLORPathID.LOR_PATH_ID_USER_DATA];
            string seqFolder = path[LORCOMMONUTILSLib.enumLORPathID.LOR_PATH_ID_SEQUENCES];
            string userFolder = Path.Combine(lorFolder, "PixelEditor");
            if (!Directory.Exists(userFolder))
            {
                Directory.CreateDirectory(userFolder);
            }
            // Creates the plugin folder on every start, so the folder exists before anything looks
            // for it.
            string pluginFolder = Path.Combine(userFolder, "EffectPlugins");
            if (!Directory.Exists(pluginFolder))
            {
                Directory.CreateDirectory(pluginFolder);
            }

            string cfgFile = "SelroVoData.xml";
            string appFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string oldFullFile = Path.Combine(appFolder, "ZenriVel", cfgFile);
            string newFullFile = Path.Combine(userFolder, cfgFile);
            // The file is moved only when the old file exists and no file exists at the new place
            // yet. A settings file already in the user folder is never overwritten, and the move
            // happens at most once.
            if (File.Exists(oldFullFile) && !File.Exists(newFullFile))
            {
                File.Move(oldFullFile, newFullFile);
                MessageBox.Show(this, 
                    "Preview data file moved from:\n\n" +
                    oldFullFile + "\n\nto:\n\n" + newFullFile,
                    "Pixel Editor",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            openFileDialogSeq.InitialDirectory = seqFolder;

            // The file name and every collection must be registered before ReadSharedXML calls
            // Load, so that each collection gets its data from the same file.
            ZenteTro.SharedObjects.SharedXmlFileName = newFullFile;
            ZenteTro.SharedObjects.AddCollection(ZenteTro.SharedObjects.previews);
            ZenteTro.SharedObjects.AddCollection(ZenteTro.SharedObjects.palettes);
            ZenteTro.SharedObjects.AddCollection(effectDialog);
            ZenteTro.SharedObjects.AddCollection(mruFiles);

            // False means the load found no settings. After a read error the user chooses to exit
            // or reset, and the result stays true.
            settingsExists = ReadSharedXML();

            UpdateMRUMenu();

            // rallerex activation stuff
            LORACTIVATIONLib.Activation activator = new LORACTIVATIONLib.Activation();
            // Reads feature level, license holder and intensity-file support once at startup. The
            // About box and EnableMenuItems use these values later.
            RALLEREXFeatureLevel = activator.FeatureLevel;
            RALLEREXFeatureLevelName = activator.FeatureLevelName;
            RALLEREXLicenseHolder = activator.licenseName;
            RALLEREXSupportIntensityFiles = activator.SupportsIntensityBlobs;
            RALLEREXAppVersion = GetAppVersion();
            Text = Application.ProductName + " v" + RALLEREXAppVersion + " " + RALLEREXFeatureLevelName;

            // The timer period comes from EffectBaseClass.TimerMilliseconds, so effect timing and
            // dispatch use the same interval.
            dispatchTimer = new MultimediaTimer(EffectBaseClass.TimerMilliseconds);
            dispatchTimer.Elapsed += dispatchTimer_Elapsed;
            dispatchTimer.Start();

            MouseWheel += Form1_MouseWheel;

            // A ".lpe" argument is not opened directly. The sequence with the same base name is
            // tried instead, float format first. For example, "show.lpe" tries "show.lms" and then
            // "show.las", and nothing opens if neither exists.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1 && args[1].EndsWith(".lpe"))
            {
                string filename = args[1];
                string float_filename = Path.ChangeExtension(filename, "lms");
                string int_filename = Path.ChangeExtension(filename, "las");
                if (File.Exists(float_filename))
                {
                    openFile(float_filename);
                }
                else if (File.Exists(int_filename))
                {
                    openFile(int_filename);
                }
            }
        }

        /// <summary>
        /// Runs after the window first appears, so the welcome window can use this form as its
        /// owner. Resetting the flag keeps the welcome window from opening again.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            if (!settingsExists)
            {
                ShowWelcomeWindow();
            }
            settingsExists = true;
        }

        /// <summary>
        /// Wheel events are taken at form level and passed to the current tab, so scrolling works
        /// wherever focus is.
        /// </summary>
        private void Form1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.HandleMouseWheel(e);
            }
        }

        /// <summary>
        /// The current tab gets first chance at each command key. Returning true stops normal
        /// menu-shortcut handling for that key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (CurrentSeqTabCtl != null && CurrentSeqTabCtl.ProcessKey(keyData))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Interlocked.Exchange sets the flag and returns its old value in one step. If a tick
        /// arrives while the last one is still running, it is dropped rather than queued.
        /// </summary>
        private void dispatchTimer_Elapsed(object source, MultimediaElapsedEventArgs e)
        {
            if (Interlocked.Exchange(ref m_usingTimer, 1) != 0)
            {
                return;
            }

            // A local copy is taken so the null check, the IsDisposed check and DoTick all use the
            // same control, even if a tab change reassigns the field during the tick.
            PE_SequenceTab_Control seqTabCtl = CurrentSeqTabCtl;
            // While the effect dialog is open, it gets every tick and the sequence tab gets none.
            // The -1 is passed through to the dialog's DoTick.
            if (effectDialog.Visible)
            {
                effectDialog.DoTick(-1);
            }
            else if (seqTabCtl != null && !seqTabCtl.IsDisposed)
            {
                seqTabCtl.DoTick(PlaybackLocation);
            }

            // Clears the flag so the next tick is handled.
            Interlocked.Exchange(ref m_usingTimer, 0);
        }

        /// <summary>
        /// Returns the result of SharedObjects.Load, or true after a read exception.
        /// </summary>
        private bool ReadSharedXML()
        {
            bool result = true;
            try
            {
                result = ZenteTro.SharedObjects.Load();
            }
            catch (Exception ex)
            {
                if (MessageBox.Show(
                    "An error occurred while reading your Pixel Editor settings:\n" + ex.Message +
                    "\n\nDo you want to exit the program?\n\nIf you click No, then a new XML file will be created" +
                    " for you and your existing previews, props, and palettes will be saved to a backup file.",
                    "ERROR",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    // Turns off settings saving before exit, so the settings file that could not
                    // be read is not overwritten on close.
                    ZenteTro.SharedObjects.SaveSettings = false;
                    Application.Exit();
                }
                else
                {
                    // Reset returns the path where the old settings were kept. That path is shown
                    // so the user can find the file.
                    string backup_filename = ZenteTro.SharedObjects.Reset();
                    MessageBox.Show("Old settings saved to:\n" + backup_filename);
                }
            }

            return result;
        }

        /// <summary>
        /// Opens a sequence in a new tab. Only the bare file name is compared with tab captions, so
        /// two files with the same name in different folders cannot be open together.
        /// </summary>
        private void openFile(string LORfullpath)
        {
            string filename = Path.GetFileName(LORfullpath);
            for (int i = 0; i < tabControlSeq.TabCount; i++)
            {
                if (tabControlSeq.TabPages[i].Text == filename)
                {
                    MessageBox.Show("There is already a tab open with this file name.\nYou cCannot have two files with the same name open at the same time.");
                    return;
                }
            }

            ZenteTro.SequenceClass seq = new ZenteTro.SequenceClass(LORfullpath);
            // With no PE file for this sequence yet, the user must choose a preview. Cancelling
            // leaves no tab and no new file, and the choice is saved right away.
            if (!seq.PEFileExists())
            {
                FormSelectPreview dialog = new FormSelectPreview();
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                seq.SetPreview(dialog.SelectedName);
                seq.SavePEFile();
            }

            // Every tab gets the same effect dialog, playback form and two GL views. The tab
            // control itself holds only per-sequence state.
            PE_SequenceTab_Control newSeqTab =
                new PE_SequenceTab_Control(seq, effectDialog, playbackForm, glControl1, glControl2);
            TabPage tab = new System.Windows.Forms.TabPage(filename);
            tab.ToolTipText = LORfullpath;
            // The sequence control must be the tab page's first child, because getSeqTabCtl reads
            // Controls[0].
            tab.Controls.Add(newSeqTab);
            newSeqTab.Dock = DockStyle.Fill;
            tabControlSeq.TabPages.Add(tab);
            tabControlSeq.SelectedIndex = tabControlSeq.TabCount - 1;
            // Set before Init, so that ticks and paints go to the new tab even if
            // SelectedIndexChanged has not assigned the field yet.
            CurrentSeqTabCtl = newSeqTab;
            newSeqTab.Init();

            // The sequence did not load. The user may restore the backup, and Init then runs again
            // on the restored file.
            if (!seq.IsLoaded)
            {
                if (seq.PEBackupExists())
                {
                    if (MessageBox.Show("Unable to read: " + seq.PEXmlFilename + "\n" +
                            "Restore from backup copy?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        try
                        {
                            // The unreadable main file is deleted first so that File.Move can put
                            // the backup in its place. File.Move fails if the target exists.
                            if (File.Exists(seq.PEXmlFilename))
                                File.Delete(seq.PEXmlFilename);

                            File.Move(seq.PEBackupFilename, seq.PEXmlFilename);
                            newSeqTab.Init();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Restore failed.\n\nError detail:\n" + ex.Message, "Error");
                        }
                    }
                }
                else
                {
                    MessageBox.Show("An error occurred while loading the sequence", "Error");
                }

                // If the sequence is still not loaded after a failed or declined restore, the tab
                // is removed and its control disposed, and CurrentSeqTabCtl is cleared so ticks
                // stop reaching the control.
                if (!seq.IsLoaded)
                {
                    CurrentSeqTabCtl = null;
                    tabControlSeq.TabPages.Remove(tab);
                    newSeqTab.Dispose();
                }
            }

            // Only sequences that loaded go into the recent list and get the unsaved-changes
            // handler. The lambda captures this tab and sequence so the right caption is updated.
            if (seq.IsLoaded)
            {
                mruFiles.AddFile(LORfullpath);
                UpdateMRUMenu();
                seq.UnsavedStatusChanged += (object o, EventArgs ev) =>
                {
                    HandleUnsavedStatusChange(tab, seq);
                };
            }
        }

        /// <summary>
        /// Compares each tab's full sequence path with the given path, ignoring case. The loop
        /// stops at the first match.
        /// </summary>
        private bool FileIsOpen(string filename)
        {
            bool result = false;
            for (int i = 0; i < tabControlSeq.TabCount && !result; ++i)
            {
                PE_SequenceTab_Control s = getSeqTabCtl(i);
                if (filename.Equals(s.LORFilename, StringComparison.CurrentCultureIgnoreCase))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Fills the eight fixed recent-file slots in order. Each slot uses up one list entry, even
        /// when that entry is hidden because the file is already open. For example, with 3 entries
        /// where the second is open, slot 1 shows entry 0, slot 2 is hidden, slot 3 shows entry 2
        /// and slots 4 to 8 are hidden.
        /// </summary>
        private void UpdateMRUMenu()
        {
            int i = 0;
            foreach (ToolStripMenuItem tsmi in recentFilesToolStripMenuItem.DropDownItems)
            {
                if (i < mruFiles.Count)
                {
                    string filepath = mruFiles.GetEntry(i);
                    if (FileIsOpen(mruFiles.GetEntry(i)))
                    {
                        tsmi.Visible = false;
                    }
                    else
                    {
                        // The full path goes in Tag for openMRUFile. The menu text is a shortened
                        // form of at most 60 characters.
                        tsmi.Tag = filepath;
                        tsmi.Text = mruFiles.ShortenPathname(filepath, 60);
                        tsmi.Visible = true;
                    }
                    i++;
                }
                else
                {
                    tsmi.Visible = false;
                }
            }
        }

        private void openMRUFile(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            string fullpath = (string)tsmi.Tag;
            // A slot that has never been filled has no Tag and does nothing when clicked.
            if (!string.IsNullOrEmpty(fullpath))
            {
                openFile(fullpath);
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialogSeq.ShowDialog() == DialogResult.OK)
            {
                openFile(this.openFileDialogSeq.FileName);
            }
        }

        /// <summary>
        /// Adds or removes the " *" suffix on the tab caption to match the sequence's unsaved
        /// state. The checks keep the suffix from doubling: "show.lms" becomes "show.lms *", and
        /// the reverse change strips the 2 characters again.
        /// </summary>
        private void HandleUnsavedStatusChange(TabPage tab, ZenteTro.SequenceClass seq)
        {
            string newText = tab.Text;

            if (seq.UnsavedChanges)
            {
                if (!newText.EndsWith(" *"))
                {
                    newText += " *";
                }
            }
            else
            {
                if (newText.EndsWith(" *"))
                {
                    newText = newText.Substring(0, newText.Length - 2);
                }
            }

            tab.Text = newText;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.SaveFile();
            }
        }

        private void saveCopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.SaveFileCopy();
            }
        }

        /// <summary>
        /// Returns true when the tab may close: there were no unsaved changes, the user chose No,
        /// or the user chose Yes and SaveFile succeeded. It returns false on Cancel or when saving
        /// fails.
        /// </summary>
        private bool CheckBeforeClosing(int tabIdx)
        {
            bool cancel = true;

            PE_SequenceTab_Control tabCtl = getSeqTabCtl(tabIdx);
            if (tabCtl != null && tabCtl.UnsavedChanges)
            {
                // The " *" marker is stripped so the prompt shows the plain file name.
                string filename = tabControlSeq.TabPages[tabIdx].Text;
                if (filename.EndsWith(" *"))
                {
                    filename = filename.Substring(0, filename.Length - 2);
                }

                DialogResult result = MessageBox.Show("Save changes to \"" + filename + "\" before closing?",
                                                        "Unsaved Changes",
                                                        MessageBoxButtons.YesNoCancel,
                                                        MessageBoxIcon.Warning);

                if (result == DialogResult.Cancel)
                {
                    cancel = false;
                }
                else if (result == DialogResult.Yes)
                {
                    cancel = tabCtl.SaveFile();
                }
            }

            return cancel;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// After the check passes, CurrentSeqTabCtl is cleared before the page is removed, so timer
        /// ticks and paints stop using the closing control.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (tabControlSeq.TabCount > 0)
            {
                if (CheckBeforeClosing(tabControlSeq.SelectedIndex))
                {
                    CurrentSeqTabCtl = null;
                    TabPage tab = tabControlSeq.SelectedTab;
                    // Focus moves to the tab control before the page goes away, so the control
                    // being disposed does not keep focus.
                    tabControlSeq.Focus();
                    tabControlSeq.TabPages.Remove(tab);
                    tab.Dispose();

                    // Refreshed so the closed file shows up again in the recent-files menu.
                    UpdateMRUMenu();

                    System.GC.Collect();
                }
            }
            else
            {
                MessageBox.Show("No sequences to close");
            }
        }

        /// <summary>
        /// Turns WMI text markers into symbols and shortens space runs before trimming. For
        /// example, "Maker(R) Chip(TM)  X" becomes "Maker® Chip™ X". A null or empty input gives an
        /// empty string.
        /// </summary>
        private string FixWMIString(string wmiString)
        {
            if (string.IsNullOrEmpty(wmiString))
            {
                return string.Empty;
            }
            return wmiString
                .Replace("(TM)", "\u2122")
                .Replace("(tm)", "\u2122")
                .Replace("(R)", "\u00AE")
                .Replace("(r)", "\u00AE")
                .Replace("(C)", "\u00A9")
                .Replace("(c)", "\u00A9")
                .Replace("    ", " ")
                .Replace("  ", " ")
                .Trim();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();

            AssemblyCopyrightAttribute copyrightAttribute = assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0] as AssemblyCopyrightAttribute;

            // The pointer size shows the process bitness: 4 bytes gives 32 and 8 bytes gives 64.
            int windowsBitsize = IntPtr.Size * 8;

            string CPU = string.Empty;
            string OS = string.Empty;
            string ARCH = string.Empty;
            string GPU = string.Empty;
            string GLVER = string.Empty;

            // Each query has its own try block, so a failure leaves only that value empty. Empty
            // values are then left out of the text.
            try
            {
                GLVER = GL.GetString(StringName.Version);
            }
            catch (Exception) { }

            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select Name from Win32_Processor"))
                using (ManagementObjectCollection results = searcher.Get())
                {
                    // First() throws when the query returns nothing, and the catch below handles
                    // that case.
                    ManagementObject mo = results.Cast<ManagementObject>().First();
                    CPU = FixWMIString(mo["Name"] as string);
                }
            }
            catch (Exception) { }

            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select Caption from Win32_OperatingSystem"))
                using (ManagementObjectCollection results = searcher.Get())
                {
                    ManagementObject mo = results.Cast<ManagementObject>().First();
                    OS = (mo["Caption"] as string).Trim();
                }
            }
            catch (Exception) { }

            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select OSArchitecture from Win32_OperatingSystem"))
                using (ManagementObjectCollection results = searcher.Get())
                {
                    ManagementObject mo = results.Cast<ManagementObject>().First();
                    ARCH = mo["OSArchitecture"] as string;
                }
            }
            catch (Exception) { }

            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select Description from Win32_VideoController"))
                using (ManagementObjectCollection results = searcher.Get())
                {
                    ManagementObject mo = results.Cast<ManagementObject>().First();
                    GPU = FixWMIString(mo["Description"] as string);
                }
            }
            catch (Exception) { }

            StringBuilder sb = new StringBuilder();

            sb.AppendLine(Application.ProductName + " (" + windowsBitsize + "-bit)");
            sb.AppendLine("Version: " + RALLEREXAppVersion);
            sb.AppendLine(copyrightAttribute.Copyright);
            sb.AppendLine(RALLEREXFeatureLevelName + " Edition");
            sb.AppendLine("Registered to: " + RALLEREXLicenseHolder);
            sb.AppendLine();

            if (!string.IsNullOrEmpty(OS))
                sb.AppendLine(OS + " " + ARCH);

            if (!string.IsNullOrEmpty(CPU))
                sb.AppendLine(CPU);

            if (!string.IsNullOrEmpty(GPU))
                sb.AppendLine(GPU);

            if (!string.IsNullOrEmpty(GLVER))
                sb.AppendLine("OpenGL version: " + GLVER);

            MessageBox.Show(sb.ToString(), "About Pixel Editor");
        }

        /// <summary>
        /// Returns null for any index out of range, including the -1 that SelectedIndex gives when
        /// no tab is selected.
        /// </summary>
        private PE_SequenceTab_Control getSeqTabCtl(int tabidx)
        {
            if (tabidx >= 0 && tabidx < tabControlSeq.TabCount)
            {
                return (PE_SequenceTab_Control)tabControlSeq.TabPages[tabidx].Controls[0];
            }
            return null;
        }

        /// <summary>
        /// The index is 0 to 3, for Hide, Small, Medium and Large. It goes to the current tab and
        /// is ignored when there is none.
        /// </summary>
        private void SetWaveformHeight(int newHeightIdx)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.WaveformHeight = newHeightIdx;
            }
        }

        private void hideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetWaveformHeight(0);
        }

        private void smallToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetWaveformHeight(1);
        }

        private void mediumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetWaveformHeight(2);
        }

        private void largeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetWaveformHeight(3);
        }

        /// <summary>
        /// Each tab is checked in order. The first Cancel stops the close, and nothing is saved or
        /// stopped in that case.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            for (int i = 0; i < tabControlSeq.TabCount; i++)
            {
                if (!CheckBeforeClosing(i))
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Only after all tabs agree: the playback form closes, shared settings and window
            // positions are saved, the timer stops and light control is turned off.
            playbackForm.Close();

            ZenteTro.SharedObjects.Save();
            FormLocations.Save();
            if (dispatchTimer != null)
            {
                dispatchTimer.Stop();
                dispatchTimer.Close();
            }

            CommClient.Enabled = false;
        }

        private void managePalettesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormPaletteListDialog dialog = new FormPaletteListDialog { StartPosition = FormStartPosition.CenterParent };
            dialog.ShowDialog(this);
        }

        //glcontrol callbacks
        private void gl_Load(object sender, EventArgs e)
        {
            // The view index comes from the last character of the control name: "glControl1" gives
            // 1 - 1 = 0 and "glControl2" gives 1. Renaming either control changes which flag is
            // set.
            GLControl glControl = (GLControl)sender;
            string glcontrolname = glControl.Name;
            int loadnumber = Convert.ToInt32(glcontrolname.Substring(glcontrolname.Length - 1)) - 1;
            GL_loaded[loadnumber] = true;
            // The context must be current before the clear colour and viewport are set, because
            // OpenGL state belongs to the current context.
            glControl.MakeCurrent();
            GL.ClearColor(Color.Black);
            SetupViewport(glControl);
        }

        /// <summary>
        /// Draws the left view from the current tab. It skips drawing while the effect dialog is
        /// open or no tab exists, but still clears and swaps buffers.
        /// </summary>
        private void glControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!GL_loaded[0])
            {
                return;
            }
            try
            {
                // If MakeCurrent fails, the frame is skipped instead of drawing into another
                // context.
                glControl1.MakeCurrent();
            }
            catch (Exception)
            {
                return;
            }
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            if (!effectDialog.Visible && CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.PaintLeftWindow(PlaybackLocation);
            }
            glControl1.SwapBuffers();
        }

        /// <summary>
        /// Same steps as the left view, except that the right view's control is passed to the tab.
        /// </summary>
        private void glControl2_Paint(object sender, PaintEventArgs e)
        {
            if (!GL_loaded[1])
            {
                return;
            }
            try
            {
                glControl2.MakeCurrent();
            }
            catch (Exception)
            {
                return;
            }
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            if (!effectDialog.Visible && CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.PaintRightWindow(glControl2);
            }
            glControl2.SwapBuffers();
        }

        /// <summary>
        /// Draws only when playback is set to the separate window and a tab is open.
        /// </summary>
        internal void PreviewPlay_Paint(GLControl glControl)
        {
            if (PlaybackLocation == PlaybackLocationEnum.SeparateWindow && CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.PreviewPlay_Paint(glControl);
            }
        }

        /// <summary>
        /// Shared by both views. The viewport is rebuilt for the new size, then a repaint is
        /// requested.
        /// </summary>
        private void gl_Resize(object sender, EventArgs e)
        {
            GLControl glControl = (GLControl)sender;
            SetupViewport(glControl);
            glControl.Invalidate();
        }

        internal void UpdateBrightness(int newValue)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.UpdateBrightness(newValue);
            }
        }

        /// <summary>
        /// Saves the shared data right after the dialog closes, so changes to previews are written
        /// without waiting for the program to exit.
        /// </summary>
        private void managePreviewsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormPreviewListDialog dialog = new FormPreviewListDialog { StartPosition = FormStartPosition.CenterParent };
            dialog.ShowDialog(this);

            ZenteTro.SharedObjects.Save();
        }

        private void assignPreviewToSequenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.ChangePreview();
            }
        }

        /// <summary>
        /// The dialog is refreshed each time with the current preview names. The sequence tabs
        /// share this same dialog.
        /// </summary>
        private void effectGeneratorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            effectDialog.InfoText = string.Empty;
            effectDialog.LoadPreviews(ZenteTro.SharedObjects.previews.NameList().ToArray());
            effectDialog.ShowCancel = false;
            effectDialog.ShowDialog(this);
        }

        /// <summary>
        /// The Sequence submenu and the save items are enabled only when at least one tab exists.
        /// Intensity saving also needs activation support.
        /// </summary>
        private void EnableMenuItems()
        {
            bool enabled = tabControlSeq.TabPages.Count > 0;
            foreach (ToolStripMenuItem smi in sequenceToolStripMenuItem.DropDownItems)
            {
                smi.Enabled = enabled;
            }
            saveToolStripMenuItem.Enabled = enabled;
            saveCopyToolStripMenuItem.Enabled = enabled;
            saveIntensityStripMenuItem.Enabled = enabled && RALLEREXSupportIntensityFiles;
        }

        /// <summary>
        /// Adding a tab page raises ControlAdded, which enables the menus for the new tab.
        /// </summary>
        private void tabControlSeq_ControlAdded(object sender, ControlEventArgs e)
        {
            EnableMenuItems();
        }

        /// <summary>
        /// Menus are updated only when no tab control was found. Both views are repainted so they
        /// show the newly selected sequence.
        /// </summary>
        private void tabControlSeq_SelectedIndexChanged(object sender, EventArgs e)
        {
            CurrentSeqTabCtl = getSeqTabCtl(tabControlSeq.SelectedIndex);

            if (CurrentSeqTabCtl == null)
            {
                EnableMenuItems();
            }

            glControl1.Invalidate();
            glControl2.Invalidate();
        }

        private void saveIntensityStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.WriteIntensityFile();
            }
        }

        private void xLightsImportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.ImportXlightsFile();
            }
        }

        private void controlLightstToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommClient.Enabled = controlLightstToolStripMenuItem.Checked;
        }

        /// <summary>
        /// The message box comes first. Invoke then runs the uncheck on the form's UI thread, so
        /// the menu again shows that lights are not controlled.
        /// </summary>
        private void CommClient_ConnectionFailure(object sender, EventArgs e)
        {
            MessageBox.Show("Connection to the RALLEREX Control Panel has been lost.\n" +
                "No longer controlling lights.\n\n" +
                "To fix this:\n  1) make sure the RALLEREX Control Panel is running, then\n  2) select Tools > Control Lights from the menu");

            this.Invoke(new Action(() =>
            {
                controlLightstToolStripMenuItem.Checked = false;
            }));
        }

        /// <summary>
        /// Stops playback in the tab that is losing selection before the switch happens.
        /// </summary>
        private void tabControlSeq_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.StopPlayback();
            }
        }

        private void glControl1_MouseClick(object sender, MouseEventArgs e)
        {

        }

        private void ShowWelcomeWindow()
        {
            FormWelcome w = new FormWelcome();
            w.Show(this);
        }

        private void welcomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowWelcomeWindow();
        }

        private void importFromSequenceEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.ImportFromSequenceEditor();
            }
        }

        private void removeChannelsFromSequenceEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.RemoveChannelsFromSequenceEditor();
            }
        }

        private void openDesignViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.ShowDesignView();
            }
        }

        /// <summary>
        /// Setting the value it already has does nothing. Any other value is kept in the field and
        /// written to the registry.
        /// </summary>
        internal PlaybackLocationEnum PlaybackLocation
        {
            get
            {
                return m_PlaybackLocation;
            }
            set
            {
                if (m_PlaybackLocation == value)
                {
                    return;
                }

                m_PlaybackLocation = value;
                PE_Registry.PlaybackLocation = value;
            }
        }

        /// <summary>
        /// Hidden and main-window modes hide the separate playback form. Only separate-window mode
        /// shows it.
        /// </summary>
        private void noPreviewOnPlaybackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlaybackLocation = PlaybackLocationEnum.hidden;
            playbackForm.Hide();
        }

        private void displayPreviewOnMainWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlaybackLocation = PlaybackLocationEnum.MainWindow;
            playbackForm.Hide();
        }

        private void displayPreviewInSeparateWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlaybackLocation = PlaybackLocationEnum.SeparateWindow;
            playbackForm.Show();
        }

        /// <summary>
        /// Updates the check marks each time the submenu opens, so exactly one mode is checked.
        /// </summary>
        private void previewPlaybackToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            noPreviewOnPlaybackToolStripMenuItem.Checked = PlaybackLocation == PlaybackLocationEnum.hidden;
            displayPreviewOnMainWindowToolStripMenuItem.Checked = PlaybackLocation == PlaybackLocationEnum.MainWindow;
            displayPreviewInSeparateWindowToolStripMenuItem.Checked = PlaybackLocation == PlaybackLocationEnum.SeparateWindow;
        }

        /// <summary>
        /// With no tab open, the check marks keep whatever state they had before.
        /// </summary>
        private void sizeWaveformToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                int idx = CurrentSeqTabCtl.WaveformHeight;
                hideToolStripMenuItem.Checked = idx == 0;
                smallToolStripMenuItem.Checked = idx == 1;
                mediumToolStripMenuItem.Checked = idx == 2;
                largeToolStripMenuItem.Checked = idx == 3;
            }
        }

        /// <summary>
        /// Works only when the press lands on a thumbnail and the effect dialog is closed. The
        /// effect found is kept in m_LastEffect for the Copy menu.
        /// </summary>
        private void glControl1_MouseDown(object sender, MouseEventArgs e)
        {
            if (!effectDialog.Visible && CurrentSeqTabCtl != null)
            {
                m_LastEffect = CurrentSeqTabCtl.FindThumbnail(e);
                if (!string.IsNullOrEmpty(m_LastEffect))
                {
                    switch (e.Button)
                    {
                        case MouseButtons.Left:
                            // The effect is played and a repaint requested before the drag starts.
                            // DoDragDrop does not return until the drag ends.
                            CurrentSeqTabCtl.PlayEffect(m_LastEffect);
                            glControl1.Invalidate();
                            // start the drag drop of the effect
                            glControl1.DoDragDrop(m_LastEffect, DragDropEffects.Copy);
                            break;
                        case MouseButtons.Right:
                            contextMenuStrip1.Show(glControl1, e.Location);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Stops the right view's context menu from opening when the tab has no current effect to
        /// copy.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (CurrentSeqTabCtl == null || !CurrentSeqTabCtl.HasCurrentEffect)
            {
                e.Cancel = true;
            }
        }

        private void copyToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.ClipboardCopyEffect(m_LastEffect);
            }
        }

        private void copyToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (CurrentSeqTabCtl != null)
            {
                CurrentSeqTabCtl.ClipboardCopyCurrentEffect();
            }
        }

        /// <summary>
        /// The dispatch timer is not part of components, so it is disposed here on its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (dispatchTimer != null)
            {
                dispatchTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControlSeq;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialogSeq;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listOfPalettesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sequenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openDesignViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem assignPreviewToSequenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem effectGeneratorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sizeWaveformToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mediumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem managePreviewsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveIntensityStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem file1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem file2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem file3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem file4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem file5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem file6ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem file7ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem file8ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem xLightsImportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem controlLightstToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveCopyToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer2;
        /// <summary>
        /// Left OpenGL view. Its name must end in 1, because gl_Load reads the index from the name.
        /// </summary>
        private OpenTK.GLControl glControl1;
        /// <summary>
        /// Right OpenGL view. Its name must end in 2, and it carries the Copy context menu that is
        /// checked by contextMenuStrip2_Opening.
        /// </summary>
        private OpenTK.GLControl glControl2;
        private System.Windows.Forms.ToolStripMenuItem welcomeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importFromSequenceEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeSequenceFromSequenceEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem previewPlaybackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noPreviewOnPlaybackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayPreviewOnMainWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayPreviewInSeparateWindowToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem2;

        /// <summary>
        /// Builds the layout. A horizontal split has the menu and a second split with the two
        /// OpenGL views on top, and the sequence tab control below. All handlers are connected
        /// here, including gl_Load and gl_Resize for both views and openMRUFile for all eight
        /// recent-file slots.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.glControl1 = new OpenTK.GLControl();
            this.glControl2 = new OpenTK.GLControl();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.file1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.file2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.file3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.file4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.file5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.file6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.file7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.file8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveIntensityStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openDesignViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.assignPreviewToSequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sizeWaveformToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mediumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xLightsImportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importFromSequenceEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeSequenceFromSequenceEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.managePreviewsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listOfPalettesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.effectGeneratorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controlLightstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previewPlaybackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noPreviewOnPlaybackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayPreviewOnMainWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayPreviewInSeparateWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.welcomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlSeq = new System.Windows.Forms.TabControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialogSeq = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1.Controls.Add(this.menuStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControlSeq);
            this.splitContainer1.Size = new System.Drawing.Size(565, 419);
            this.splitContainer1.SplitterDistance = 156;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 24);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.glControl1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.glControl2);
            this.splitContainer2.Size = new System.Drawing.Size(565, 132);
            this.splitContainer2.SplitterDistance = 340;
            this.splitContainer2.TabIndex = 2;
            // 
            // glControl1
            // 
            this.glControl1.BackColor = System.Drawing.Color.Black;
            this.glControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glControl1.Location = new System.Drawing.Point(0, 0);
            this.glControl1.Name = "glControl1";
            this.glControl1.Size = new System.Drawing.Size(338, 130);
            this.glControl1.TabIndex = 1;
            this.glControl1.TabStop = false;
            this.glControl1.VSync = false;
            this.glControl1.Load += new System.EventHandler(this.gl_Load);
            this.glControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.glControl1_Paint);
            this.glControl1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.glControl1_MouseClick);
            this.glControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.glControl1_MouseDown);
            this.glControl1.Resize += new System.EventHandler(this.gl_Resize);
            // 
            // glControl2
            // 
            this.glControl2.AutoSize = true;
            this.glControl2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.glControl2.BackColor = System.Drawing.Color.Black;
            this.glControl2.ContextMenuStrip = this.contextMenuStrip2;
            this.glControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glControl2.Location = new System.Drawing.Point(0, 0);
            this.glControl2.Name = "glControl2";
            this.glControl2.Size = new System.Drawing.Size(219, 130);
            this.glControl2.TabIndex = 3;
            this.glControl2.TabStop = false;
            this.glControl2.VSync = false;
            this.glControl2.Load += new System.EventHandler(this.gl_Load);
            this.glControl2.Paint += new System.Windows.Forms.PaintEventHandler(this.glControl2_Paint);
            this.glControl2.Resize += new System.EventHandler(this.gl_Resize);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem2});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.ShowImageMargin = false;
            this.contextMenuStrip2.Size = new System.Drawing.Size(128, 48);
            this.contextMenuStrip2.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip2_Opening);
            // 
            // copyToolStripMenuItem2
            // 
            this.copyToolStripMenuItem2.Name = "copyToolStripMenuItem2";
            this.copyToolStripMenuItem2.Size = new System.Drawing.Size(127, 22);
            this.copyToolStripMenuItem2.Text = "Copy";
            this.copyToolStripMenuItem2.Click += new System.EventHandler(this.copyToolStripMenuItem2_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.sequenceToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(565, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.recentFilesToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveCopyToolStripMenuItem,
            this.saveIntensityStripMenuItem,
            this.closeToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // recentFilesToolStripMenuItem
            // 
            this.recentFilesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.file1ToolStripMenuItem,
            this.file2ToolStripMenuItem,
            this.file3ToolStripMenuItem,
            this.file4ToolStripMenuItem,
            this.file5ToolStripMenuItem,
            this.file6ToolStripMenuItem,
            this.file7ToolStripMenuItem,
            this.file8ToolStripMenuItem});
            this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
            this.recentFilesToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.recentFilesToolStripMenuItem.Text = "Recent Files";
            // 
            // file1ToolStripMenuItem
            // 
            this.file1ToolStripMenuItem.Name = "file1ToolStripMenuItem";
            this.file1ToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.file1ToolStripMenuItem.Text = "File 1";
            this.file1ToolStripMenuItem.Click += new System.EventHandler(this.openMRUFile);
            // 
            // file2ToolStripMenuItem
            // 
            this.file2ToolStripMenuItem.Name = "file2ToolStripMenuItem";
            this.file2ToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.file2ToolStripMenuItem.Text = "File 2";
            this.file2ToolStripMenuItem.Click += new System.EventHandler(this.openMRUFile);
            // 
            // file3ToolStripMenuItem
            // 
            this.file3ToolStripMenuItem.Name = "file3ToolStripMenuItem";
            this.file3ToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.file3ToolStripMenuItem.Text = "File 3";
            this.file3ToolStripMenuItem.Click += new System.EventHandler(this.openMRUFile);
            // 
            // file4ToolStripMenuItem
            // 
            this.file4ToolStripMenuItem.Name = "file4ToolStripMenuItem";
            this.file4ToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.file4ToolStripMenuItem.Text = "File 4";
            this.file4ToolStripMenuItem.Click += new System.EventHandler(this.openMRUFile);
            // 
            // file5ToolStripMenuItem
            // 
            this.file5ToolStripMenuItem.Name = "file5ToolStripMenuItem";
            this.file5ToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.file5ToolStripMenuItem.Text = "File 5";
            this.file5ToolStripMenuItem.Click += new System.EventHandler(this.openMRUFile);
            // 
            // file6ToolStripMenuItem
            // 
            this.file6ToolStripMenuItem.Name = "file6ToolStripMenuItem";
            this.file6ToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.file6ToolStripMenuItem.Text = "File 6";
            this.file6ToolStripMenuItem.Click += new System.EventHandler(this.openMRUFile);
            // 
            // file7ToolStripMenuItem
            // 
            this.file7ToolStripMenuItem.Name = "file7ToolStripMenuItem";
            this.file7ToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.file7ToolStripMenuItem.Text = "File 7";
            this.file7ToolStripMenuItem.Click += new System.EventHandler(this.openMRUFile);
            // 
            // file8ToolStripMenuItem
            // 
            this.file8ToolStripMenuItem.Name = "file8ToolStripMenuItem";
            this.file8ToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.file8ToolStripMenuItem.Text = "File 8";
            this.file8ToolStripMenuItem.Click += new System.EventHandler(this.openMRUFile);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveCopyToolStripMenuItem
            // 
            this.saveCopyToolStripMenuItem.Name = "saveCopyToolStripMenuItem";
            this.saveCopyToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.saveCopyToolStripMenuItem.Text = "Save As";
            this.saveCopyToolStripMenuItem.Click += new System.EventHandler(this.saveCopyToolStripMenuItem_Click);
            // 
            // saveIntensityStripMenuItem
            // 
            this.saveIntensityStripMenuItem.Name = "saveIntensityStripMenuItem";
            this.saveIntensityStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.saveIntensityStripMenuItem.Text = "Save Intensity Data";
            this.saveIntensityStripMenuItem.Click += new System.EventHandler(this.saveIntensityStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // sequenceToolStripMenuItem
            // 
            this.sequenceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openDesignViewToolStripMenuItem,
            this.assignPreviewToSequenceToolStripMenuItem,
            this.sizeWaveformToolStripMenuItem,
            this.importToolStripMenuItem});
            this.sequenceToolStripMenuItem.Name = "sequenceToolStripMenuItem";
            this.sequenceToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
            this.sequenceToolStripMenuItem.Text = "Sequence";
            // 
            // openDesignViewToolStripMenuItem
            // 
            this.openDesignViewToolStripMenuItem.Name = "openDesignViewToolStripMenuItem";
            this.openDesignViewToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.openDesignViewToolStripMenuItem.Text = "Preview Design";
            this.openDesignViewToolStripMenuItem.Click += new System.EventHandler(this.openDesignViewToolStripMenuItem_Click);
            // 
            // assignPreviewToSequenceToolStripMenuItem
            // 
            this.assignPreviewToSequenceToolStripMenuItem.Name = "assignPreviewToSequenceToolStripMenuItem";
            this.assignPreviewToSequenceToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.assignPreviewToSequenceToolStripMenuItem.Text = "Assign Preview";
            this.assignPreviewToSequenceToolStripMenuItem.Click += new System.EventHandler(this.assignPreviewToSequenceToolStripMenuItem_Click);
            // 
            // sizeWaveformToolStripMenuItem
            // 
            this.sizeWaveformToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hideToolStripMenuItem,
            this.smallToolStripMenuItem,
            this.mediumToolStripMenuItem,
            this.largeToolStripMenuItem});
            this.sizeWaveformToolStripMenuItem.Name = "sizeWaveformToolStripMenuItem";
            this.sizeWaveformToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.sizeWaveformToolStripMenuItem.Text = "Waveform";
            this.sizeWaveformToolStripMenuItem.DropDownOpening += new System.EventHandler(this.sizeWaveformToolStripMenuItem_DropDownOpening);
            // 
            // hideToolStripMenuItem
            // 
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            this.hideToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.hideToolStripMenuItem.Text = "Hide";
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            // 
            // smallToolStripMenuItem
            // 
            this.smallToolStripMenuItem.Name = "smallToolStripMenuItem";
            this.smallToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.smallToolStripMenuItem.Text = "Small";
            this.smallToolStripMenuItem.Click += new System.EventHandler(this.smallToolStripMenuItem_Click);
            // 
            // mediumToolStripMenuItem
            // 
            this.mediumToolStripMenuItem.Name = "mediumToolStripMenuItem";
            this.mediumToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.mediumToolStripMenuItem.Text = "Medium";
            this.mediumToolStripMenuItem.Click += new System.EventHandler(this.mediumToolStripMenuItem_Click);
            // 
            // largeToolStripMenuItem
            // 
            this.largeToolStripMenuItem.Name = "largeToolStripMenuItem";
            this.largeToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.largeToolStripMenuItem.Text = "Large";
            this.largeToolStripMenuItem.Click += new System.EventHandler(this.largeToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xLightsImportToolStripMenuItem,
            this.importFromSequenceEditorToolStripMenuItem,
            this.removeSequenceFromSequenceEditorToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.importToolStripMenuItem.Text = "Migration Tools";
            // 
            // xLightsImportToolStripMenuItem
            // 
            this.xLightsImportToolStripMenuItem.Name = "xLightsImportToolStripMenuItem";
            this.xLightsImportToolStripMenuItem.Size = new System.Drawing.Size(333, 22);
            this.xLightsImportToolStripMenuItem.Text = "Import from xLights 3";
            this.xLightsImportToolStripMenuItem.Click += new System.EventHandler(this.xLightsImportToolStripMenuItem_Click);
            // 
            // importFromSequenceEditorToolStripMenuItem
            // 
            this.importFromSequenceEditorToolStripMenuItem.Name = "importFromSequenceEditorToolStripMenuItem";
            this.importFromSequenceEditorToolStripMenuItem.Size = new System.Drawing.Size(333, 22);
            this.importFromSequenceEditorToolStripMenuItem.Text = "Import from Sequence Editor";
            this.importFromSequenceEditorToolStripMenuItem.Click += new System.EventHandler(this.importFromSequenceEditorToolStripMenuItem_Click);
            // 
            // removeSequenceFromSequenceEditorToolStripMenuItem
            // 
            this.removeSequenceFromSequenceEditorToolStripMenuItem.Name = "removeSequenceFromSequenceEditorToolStripMenuItem";
            this.removeSequenceFromSequenceEditorToolStripMenuItem.Size = new System.Drawing.Size(333, 22);
            this.removeSequenceFromSequenceEditorToolStripMenuItem.Text = "Remove prop channel data from Sequence Editor";
            this.removeSequenceFromSequenceEditorToolStripMenuItem.Click += new System.EventHandler(this.removeChannelsFromSequenceEditorToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.managePreviewsToolStripMenuItem,
            this.listOfPalettesToolStripMenuItem,
            this.effectGeneratorToolStripMenuItem,
            this.controlLightstToolStripMenuItem,
            this.previewPlaybackToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.viewToolStripMenuItem.Text = "Tools";
            // 
            // managePreviewsToolStripMenuItem
            // 
            this.managePreviewsToolStripMenuItem.Name = "managePreviewsToolStripMenuItem";
            this.managePreviewsToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.managePreviewsToolStripMenuItem.Text = "Manage Previews";
            this.managePreviewsToolStripMenuItem.Click += new System.EventHandler(this.managePreviewsToolStripMenuItem_Click);
            // 
            // listOfPalettesToolStripMenuItem
            // 
            this.listOfPalettesToolStripMenuItem.Name = "listOfPalettesToolStripMenuItem";
            this.listOfPalettesToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.listOfPalettesToolStripMenuItem.Text = "Saved Palettes";
            this.listOfPalettesToolStripMenuItem.Click += new System.EventHandler(this.managePalettesToolStripMenuItem_Click);
            // 
            // effectGeneratorToolStripMenuItem
            // 
            this.effectGeneratorToolStripMenuItem.Name = "effectGeneratorToolStripMenuItem";
            this.effectGeneratorToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.effectGeneratorToolStripMenuItem.Text = "Effect Generator";
            this.effectGeneratorToolStripMenuItem.Click += new System.EventHandler(this.effectGeneratorToolStripMenuItem_Click);
            // 
            // controlLightstToolStripMenuItem
            // 
            this.controlLightstToolStripMenuItem.CheckOnClick = true;
            this.controlLightstToolStripMenuItem.Name = "controlLightstToolStripMenuItem";
            this.controlLightstToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.controlLightstToolStripMenuItem.Text = "Control Lights";
            this.controlLightstToolStripMenuItem.Click += new System.EventHandler(this.controlLightstToolStripMenuItem_Click);
            // 
            // previewPlaybackToolStripMenuItem
            // 
            this.previewPlaybackToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noPreviewOnPlaybackToolStripMenuItem,
            this.displayPreviewOnMainWindowToolStripMenuItem,
            this.displayPreviewInSeparateWindowToolStripMenuItem});
            this.previewPlaybackToolStripMenuItem.Name = "previewPlaybackToolStripMenuItem";
            this.previewPlaybackToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.previewPlaybackToolStripMenuItem.Text = "Preview Playback";
            this.previewPlaybackToolStripMenuItem.DropDownOpening += new System.EventHandler(this.previewPlaybackToolStripMenuItem_DropDownOpening);
            // 
            // noPreviewOnPlaybackToolStripMenuItem
            // 
            this.noPreviewOnPlaybackToolStripMenuItem.Name = "noPreviewOnPlaybackToolStripMenuItem";
            this.noPreviewOnPlaybackToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.noPreviewOnPlaybackToolStripMenuItem.Text = "No preview on playback";
            this.noPreviewOnPlaybackToolStripMenuItem.Click += new System.EventHandler(this.noPreviewOnPlaybackToolStripMenuItem_Click);
            // 
            // displayPreviewOnMainWindowToolStripMenuItem
            // 
            this.displayPreviewOnMainWindowToolStripMenuItem.Name = "displayPreviewOnMainWindowToolStripMenuItem";
            this.displayPreviewOnMainWindowToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.displayPreviewOnMainWindowToolStripMenuItem.Text = "Display preview on main window";
            this.displayPreviewOnMainWindowToolStripMenuItem.Click += new System.EventHandler(this.displayPreviewOnMainWindowToolStripMenuItem_Click);
            // 
            // displayPreviewInSeparateWindowToolStripMenuItem
            // 
            this.displayPreviewInSeparateWindowToolStripMenuItem.Name = "displayPreviewInSeparateWindowToolStripMenuItem";
            this.displayPreviewInSeparateWindowToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            this.displayPreviewInSeparateWindowToolStripMenuItem.Text = "Display preview in separate window";
            this.displayPreviewInSeparateWindowToolStripMenuItem.Click += new System.EventHandler(this.displayPreviewInSeparateWindowToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.welcomeToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // welcomeToolStripMenuItem
            // 
            this.welcomeToolStripMenuItem.Name = "welcomeToolStripMenuItem";
            this.welcomeToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.welcomeToolStripMenuItem.Text = "Welcome";
            this.welcomeToolStripMenuItem.Click += new System.EventHandler(this.welcomeToolStripMenuItem_Click);
            // 
            // tabControlSeq
            // 
            this.tabControlSeq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlSeq.Location = new System.Drawing.Point(0, 0);
            this.tabControlSeq.Name = "tabControlSeq";
            this.tabControlSeq.SelectedIndex = 0;
            this.tabControlSeq.ShowToolTips = true;
            this.tabControlSeq.Size = new System.Drawing.Size(563, 257);
            this.tabControlSeq.TabIndex = 0;
            this.tabControlSeq.SelectedIndexChanged += new System.EventHandler(this.tabControlSeq_SelectedIndexChanged);
            this.tabControlSeq.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlSeq_Deselecting);
            this.tabControlSeq.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.tabControlSeq_ControlAdded);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(78, 26);
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            this.copyToolStripMenuItem1.Size = new System.Drawing.Size(127, 22);
            this.copyToolStripMenuItem1.Text = "Copy";
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // openFileDialogSeq
            // 
            this.openFileDialogSeq.Filter = "RALLEREX Sequence (*.lms, *.las)|*.lms;*.las";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(565, 419);
            this.Controls.Add(this.splitContainer1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.SaveLocationID = "FormBase";
            this.Text = "ZenriVel Pixel Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FenbeVio;
using OpenTK;
using SelroVo;
using SelroVoControls;
using ZenteTro;

namespace PixelEditor.Tests.App
{
    /// <summary>
    /// One run of the program: Form1 in an application domain of its own, so that a second run starts
    /// with nothing left in memory (static settings, registry cache) from the first one, as after a restart.
    /// </summary>
    public class ProgramRun : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// domain and inDomain are set only on the object Start returns, in the calling domain.
        /// form and messages are used only by the instance inside the new domain.
        /// </summary>
        private AppDomain domain;
        private ProgramRun inDomain;
        private Form1 form;
        private readonly List<string> messages = new List<string>();

        /// <summary>Starts the program with its data (the settings file) in dataFolder; the registry is in the home folder, as Mono keeps it.</summary>
        public static ProgramRun Start(string dataFolder)
        {
            // Environment variables belong to the process, so code in the new domain sees this
            // value. It must be set before the form is created.
            Environment.SetEnvironmentVariable("PIXELEDITOR_DATA", dataFolder);
            // The current setup is passed on so the new domain loads assemblies from the same base
            // folder as the tests.
            AppDomain domain = AppDomain.CreateDomain("PixelEditor run", null, AppDomain.CurrentDomain.SetupInformation);
            // ProgramRun is a MarshalByRefObject, so this is a proxy. Its members run in the new
            // domain, against that domain's statics.
            var run = (ProgramRun)domain.CreateInstanceAndUnwrap(typeof(ProgramRun).Assembly.FullName, typeof(ProgramRun).FullName);
            run.ShowForm1();
            // The returned object holds only the domain and the proxy, so tests reach the form
            // through Form1.
            return new ProgramRun { domain = domain, inDomain = run };
        }

        /// <summary>Leaves the program by File > Exit, without saving what is unsaved, and ends the run.</summary>
        public void Dispose()
        {
            try
            {
                // One "Unsaved Changes: No" step for each tab whose title ends in " *". For
                // example, two unsaved tabs answer two boxes.
                inDomain.Click("exitToolStripMenuItem", inDomain.Tabs.Where(tab => tab.EndsWith(" *")).Select(tab => "Unsaved Changes: No").ToArray());
            }
            finally
            {
                // This is in finally so the domain and all the statics of the run go even when a
                // step is not shown and Click throws.
                AppDomain.Unload(domain);
            }
        }

        public ProgramRun Form1 { get { return inDomain; } }

        private void ShowForm1()
        {
            form = new Form1();
            form.Show();
            // Lets the messages queued by Show be handled before the test goes on.
            Pump();
        }

        private static void Pump()
        {
            // About 200 ms in all: 20 rounds of handling queued messages, timer ticks among them,
            // with 10 ms pauses.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private ToolStripMenuItem Item(string name)
        {
            // Single throws when no item, or more than one, in the whole menu tree has the name.
            return Items(form.MainMenuStrip.Items).Single(i => i.Name == name);
        }

        private static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            // Depth first, each parent before its drop-down items. Separators and other non-menu
            // items are skipped.
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                yield return item;
                foreach (ToolStripMenuItem child in Items(item.DropDownItems))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Clicks the menu item, then uses the windows it opens in turn: a step "title: action" waits until the window of that title
        /// is the top one. In a message box the action is the button to press (the box's text goes to Messages); in another window
        /// it clicks the control of that name, picks the item of a list box ("listBoxName=item"), or else is typed into the
        /// window's text box before OK (an input box, a file dialog).
        /// </summary>
        public void Click(string name, params string[] steps)
        {
            Queue<string> todo = new Queue<string>(steps);
            int waited = 0;
            // A Windows Forms timer ticks on this thread even inside the message loop of a modal
            // window. That lets it answer the windows the click opens while PerformClick has not
            // returned.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The last visible open form is taken as the top one. When nothing else is
                    // open, that is the main form.
                    Form top = Application.OpenForms.Cast<Form>().Last(f => f.Visible);
                    // Split at the first ": " only, so the action may itself hold one.
                    string[] step = (todo.Count > 0) ? todo.Peek().Split(new[] { ": " }, 2, StringSplitOptions.None) : null;
                    // A window whose DialogResult is already set has been answered and is closing,
                    // so it is not used again.
                    if (step != null && top.Text == step[0] && top.DialogResult == DialogResult.None)
                    {
                        todo.Dequeue();
                        Use(top, step[1]);
                        // waited counts ticks without a step: 100 ticks of 50 ms is about 5 s.
                        waited = 0;
                    }
                    else if (++waited > 100 && top != form)
                    {
                        top.Close();   // a step that never comes: the windows close and the click ends
                    }
                };
                timer.Start();
                // PerformClick returns only when the modal windows it opens are closed; the timer
                // works them meanwhile.
                Item(name).PerformClick();
                // Windows opened later, after a step's BeginInvoke, are waited for here until the
                // steps run out or the wait does.
                while (todo.Count > 0 && waited <= 100)
                {
                    Pump();
                }
            }
            // The timer is gone; this lets the results of the last step be handled.
            Pump();
            // Steps left over mean a window never came, and the first of them names it.
            if (todo.Count > 0)
            {
                throw new InvalidOperationException("Not shown: " + todo.Peek());
            }
        }

        private void Use(Form window, string action)
        {
            // Message boxes are found by class name and their text is read from a private field.
            // Both are internal names of the Windows Forms library in use.
            if (window.GetType().Name == "MessageBoxForm")
            {
                messages.Add(window.Text + ": " + window.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window));
                // The action must match the text of exactly one button.
                window.Controls.OfType<Button>().Single(b => b.Text == action).PerformClick();
                return;
            }
            string[] pick = action.Split('=');
            // Searches nested controls too. It gives null when none has the name, which sends the
            // action to the text box branch below.
            Control control = window.Controls.Find(pick[0], true).FirstOrDefault();
            if (pick.Length == 2)
            {
                ListBox list = (ListBox)control;
                // FindStringExact gives -1 for an item not in the list, which clears the
                // selection.
                list.SelectedIndex = list.FindStringExact(pick[1]);
            }
            else if (control != null)
            {
                // it may open a window of its own: clicked once this step is done
                window.BeginInvoke(new Action(((IButtonControl)control).PerformClick));
            }
            else
            {
                // The first text box or editable combo box, parent before child, takes the text.
                // Drop-down-list combo boxes cannot be typed into, so they are passed over.
                AllControls(window).First(c => c is TextBox || (c as ComboBox)?.DropDownStyle == ComboBoxStyle.DropDown).Text = action;
                // Throws when the window has no accept button.
                window.AcceptButton.PerformClick();
            }
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        /// <summary>The texts of the message boxes answered so far, as "title: text".</summary>
        public string[] Messages { get { return messages.ToArray(); } }

        public bool IsEnabled(string name)
        {
            return Item(name).Enabled;
        }

        /// <summary>Whether the item is checked when its menu opens.</summary>
        public bool IsChecked(string name)
        {
            ToolStripMenuItem item = Item(name);
            var menu = (ToolStripMenuItem)item.OwnerItem;
            // The drop-down is opened so whatever runs on opening can set Checked before it is
            // read. The item must sit under a menu item.
            menu.ShowDropDown();
            Pump();
            bool result = item.Checked;
            menu.HideDropDown();
            return result;
        }

        public string Title { get { return form.Text; } }

        public Rectangle Bounds
        {
            get { return form.Bounds; }
            // Pumped so the layout after the move or resize is done before the next read.
            set { form.Bounds = value; Pump(); }
        }

        public bool WelcomeShown { get { return Application.OpenForms.OfType<FormWelcome>().Any(f => f.Visible); } }

        /// <summary>The files that File > Recent Files offers, by the path each opens.</summary>
        public string[] RecentFiles
        {
            get
            {
                // Hidden slots are left out, and each item's Tag is the path it opens.
                return Item("recentFilesToolStripMenuItem").DropDownItems.OfType<ToolStripMenuItem>()
                    .Where(i => i.Available).Select(i => (string)i.Tag).ToArray();
            }
        }

        /// <summary>What opening a sequence adds to the recent files.</summary>
        public void AddRecentFile(string path)
        {
            var mruFiles = (MRUFileCollection)typeof(Form1).GetField("mruFiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            mruFiles.AddFile(path);
        }

        /// <summary>Adds a preview with two line props, Line and Arch, as Manage Previews and Preview Design do, and answers its id.</summary>
        public string AddPreview(string name)
        {
            PreviewClass preview = new PreviewClass { Name = name };
            preview.props.Add(new PropClass { Name = "Line", NodesPerString = 4 });
            preview.props.Add(new PropClass { Name = "Arch", NodesPerString = 2, StartCircuit = 13 });
            SharedObjects.previews.Add(preview);
            preview.Init();
            return preview.id;
        }

        /// <summary>Adds a palette, as the effect generator's palette Save does.</summary>
        public void AddPalette(string name)
        {
            SharedObjects.palettes.Add(new PaletteClass { Name = name });
        }

        public string[] PaletteNames { get { return SharedObjects.palettes.NameList().ToArray(); } }

        /// <summary>What File > Open does with the chosen file.</summary>
        public void Open(string path)
        {
            // Calls the private method directly, so no file dialog is shown.
            typeof(Form1).GetMethod("openFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { path });
            Pump();
        }

        public void ClickRecentFile(int index)
        {
            // The index counts every item of the drop-down, hidden ones too, unlike RecentFiles.
            Item("recentFilesToolStripMenuItem").DropDownItems[index].PerformClick();
            Pump();
        }

        public string[] Tabs
        {
            get { return ((TabControl)form.Controls.Find("tabControlSeq", true).Single()).TabPages.Cast<TabPage>().Select(t => t.Text).ToArray(); }
        }

        public string[] PreviewNames { get { return SharedObjects.previews.NameList().ToArray(); } }

        private PE_SequenceTab_Control Tab
        {
            get { return (PE_SequenceTab_Control)typeof(Form1).GetField("CurrentSeqTabCtl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); }
        }

        private T Find<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        private SeqEventCollectionPE Track(string prop)
        {
            var seq = (SequenceClass)typeof(PE_SequenceTab_Control).GetField("m_seq", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Tab);
            return ((SequencePropPE)seq.SeqPropList.First(p => p.PropName == prop)).GetEventTrackPE(0);
        }

        /// <summary>An event at 100 % on the prop in the open sequence.</summary>
        public void AddEvent(string prop, int start, int end, string effect)
        {
            Track(prop).Add(start, end, 100, 100, effect);
        }

        /// <summary>The lit events of the prop in the open sequence, as "start-end:effect".</summary>
        public string[] Events(string prop)
        {
            return Track(prop).Events.Where(e => e.StartIntensity > 0 || e.EndIntensity > 0).Select(e => e.Start + "-" + e.End + ":" + e.Effect).ToArray();
        }

        /// <summary>A click with the Select tool on the cell of the row at the centisecond.</summary>
        public void ClickCell(int row, int centisecond)
        {
            // Clicks 2 px into the cell, past its edge. For example, row 3 with 16 px list items
            // clicks at y = 50.
            int x = Find<PE_Timeline_Control>("timelineControl").Centisecond2Pixel(centisecond) + 2;
            int y = row * Find<ListBox>("ListBoxProps").ItemHeight + 2;
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
            {
                // Calling the protected handlers raises the events without real mouse input. Down
                // and up share one set of arguments.
                typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<GLControl>("glControlGrid"), new object[] { e });
            }
            Pump();
        }

        /// <summary>A key pressed in the main window.</summary>
        public void Key(Keys keys)
        {
            // An empty Message is passed, so only the key data reaches the handler.
            typeof(Form1).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new Message(), keys });
            Pump();
        }

        /// <summary>A right click at x, y on the effect thumbnails of the left window, then Copy in the menu it opens.</summary>
        public void CopyThumbnail(int x, int y)
        {
            GLControl left = Find<GLControl>("glControl1");
            left.Refresh();
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(left, new object[] { new MouseEventArgs(MouseButtons.Right, 1, x, y, 0) });
            Pump();
            var menu = (ContextMenuStrip)typeof(Form1).GetField("contextMenuStrip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            menu.Items["copyToolStripMenuItem1"].PerformClick();
            Pump();
        }

        public int TimelineHeight { get { return Find<PE_Timeline_Control>("timelineControl").Height; } }

        /// <summary>How many pixels high the timeline draws the waveform at each centisecond, once it has read the music.</summary>
        public int[] WaveformHeights(params int[] centiseconds)
        {
            PE_Timeline_Control timeline = Find<PE_Timeline_Control>("timelineControl");
            using (Bitmap bitmap = new Bitmap(timeline.Width, timeline.Height))
            {
                int[] heights = new int[centiseconds.Length];
                // Up to 100 rounds of pumping and drawing, stopping once any asked centisecond
                // shows a height. The result is all zeros when the waveform is never drawn.
                for (int i = 0; i < 100 && heights.All(h => h == 0); i++)
                {
                    Pump();
                    timeline.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                    // A height is the number of pixels in the column that are exactly RGB 0,160,0.
                    heights = centiseconds.Select(cs => Enumerable.Range(0, bitmap.Height)
                        .Count(y => bitmap.GetPixel(timeline.Centisecond2Pixel(cs), y).ToArgb() == Color.FromArgb(0, 160, 0).ToArgb())).ToArray();
                }
                return heights;
            }
        }
    }
}

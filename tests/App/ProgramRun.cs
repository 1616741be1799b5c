using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelroVo;
using ZenteTro;

namespace PixelEditor.Tests.App
{
    /// <summary>
    /// One run of the program: Form1 in an application domain of its own, so that a second run starts
    /// with nothing left in memory (static settings, registry cache) from the first one, as after a restart.
    /// </summary>
    public class ProgramRun : MarshalByRefObject, IDisposable
    {
        private AppDomain domain;
        private ProgramRun inDomain;
        private Form1 form;

        /// <summary>Starts the program with its data (settings file and registry) in dataFolder.</summary>
        public static ProgramRun Start(string dataFolder)
        {
            Environment.SetEnvironmentVariable("PIXELEDITOR_DATA", dataFolder);
            AppDomain domain = AppDomain.CreateDomain("PixelEditor run", null, AppDomain.CurrentDomain.SetupInformation);
            var run = (ProgramRun)domain.CreateInstanceAndUnwrap(typeof(ProgramRun).Assembly.FullName, typeof(ProgramRun).FullName);
            run.ShowForm1();
            return new ProgramRun { domain = domain, inDomain = run };
        }

        /// <summary>Leaves the program by File > Exit and ends the run.</summary>
        public void Dispose()
        {
            try
            {
                inDomain.Click("exitToolStripMenuItem");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public ProgramRun Form1 { get { return inDomain; } }

        private void ShowForm1()
        {
            form = new Form1();
            form.Show();
            Pump();
        }

        private static void Pump()
        {
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private ToolStripMenuItem Item(string name)
        {
            return Items(form.MainMenuStrip.Items).Single(i => i.Name == name);
        }

        private static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                yield return item;
                foreach (ToolStripMenuItem child in Items(item.DropDownItems))
                {
                    yield return child;
                }
            }
        }

        public void Click(string name)
        {
            Item(name).PerformClick();
            Pump();
        }

        public bool IsEnabled(string name)
        {
            return Item(name).Enabled;
        }

        /// <summary>Whether the item is checked when its menu opens.</summary>
        public bool IsChecked(string name)
        {
            ToolStripMenuItem item = Item(name);
            var menu = (ToolStripMenuItem)item.OwnerItem;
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
            set { form.Bounds = value; Pump(); }
        }

        public bool WelcomeShown { get { return Application.OpenForms.OfType<FormWelcome>().Any(f => f.Visible); } }

        /// <summary>The files that File > Recent Files offers, by the path each opens.</summary>
        public string[] RecentFiles
        {
            get
            {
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

        /// <summary>Adds a preview with one line prop, as Manage Previews does, and answers its id.</summary>
        public string AddPreview(string name)
        {
            PreviewClass preview = new PreviewClass { Name = name };
            preview.props.Add(new PropClass { Name = "Line", NodesPerString = 4 });
            SharedObjects.previews.Add(preview);
            preview.Init();
            return preview.id;
        }

        /// <summary>What File > Open does with the chosen file.</summary>
        public void Open(string path)
        {
            typeof(Form1).GetMethod("openFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { path });
            Pump();
        }

        public void ClickRecentFile(int index)
        {
            Item("recentFilesToolStripMenuItem").DropDownItems[index].PerformClick();
            Pump();
        }

        public string[] Tabs
        {
            get { return ((TabControl)form.Controls.Find("tabControlSeq", true).Single()).TabPages.Cast<TabPage>().Select(t => t.Text).ToArray(); }
        }

        public string[] PreviewNames { get { return SharedObjects.previews.NameList().ToArray(); } }

        public bool ControllingLights { get { return CommClient.Enabled; } }
    }
}

/*
 * Remembers and restores where each window sits. A FormBase records its bounds and state into
 * FormLocations as it closes, and looks them up again as it loads, keyed by SaveLocationID.
 * FormLocations keeps these records in memory until Save writes them all to the registry. Restore
 * prefers this run's record over the registry one. SetupViewport resets a GL control's projection
 * and viewport to the control's size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace SelroVo
{
    public class FormBase : Form
    {
        public FormBase()
        {
            // Forms of the same class share one saved location unless a caller sets a different
            // ID.
            SaveLocationID = GetType().Name;
        }

        public string SaveLocationID { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            FormLocations.Restore(this);
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            FormLocations.Remember(this);
            base.OnFormClosing(e);
        }

        protected void SetupViewport(GLControl glControl)
        {
            // MakeCurrent comes first so the GL calls that follow apply to this control's context.
            glControl.MakeCurrent();
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Viewport(0, 0, glControl.Width, glControl.Height);
        }
    }

    public static class FormLocations
    {
        // "x,y,width,height,windowState" of each form that closed, by SaveLocationID
        private static readonly Dictionary<string, string> locations = new Dictionary<string, string>();

        internal static void Remember(FormBase form)
        {
            // Bounds of a minimized or maximized form are not its normal size, so RestoreBounds is
            // stored in those cases.
            Rectangle r = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            // A minimized form is stored as Normal.
            FormWindowState state = form.WindowState == FormWindowState.Maximized ? FormWindowState.Maximized : FormWindowState.Normal;
            locations[form.SaveLocationID] = string.Join(",", r.X, r.Y, r.Width, r.Height, (int)state);
        }

        internal static void Restore(FormBase form)
        {
            using (RegistryKey key = PE_Registry.WindowLocationKeyForReading)
            {
                // where it closed in this run, else where it was when the locations were last saved
                string location;
                if (!locations.TryGetValue(form.SaveLocationID, out location))
                {
                    location = key == null ? null : key.GetValue(form.SaveLocationID) as string;
                }
                if (string.IsNullOrEmpty(location))
                {
                    return;
                }
                // Expects five comma-separated integers; for example "100,50,800,600,2" gives an
                // 800x600 window at (100,50), maximized.
                int[] v = location.Split(',').Select(int.Parse).ToArray();
                Rectangle r = new Rectangle(v[0], v[1], v[2], v[3]);
                // The saved place is skipped if no screen's working area overlaps it, so the
                // window is not put off every screen.
                if (Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(r)))
                {
                    // Manual start position keeps WinForms from overriding the Bounds set here.
                    form.StartPosition = FormStartPosition.Manual;
                    form.Bounds = r;
                    form.WindowState = (FormWindowState)v[4];
                }
            }
        }

        public static void Save()
        {
            using (RegistryKey key = PE_Registry.WindowLocationKeyForWriting)
            {
                foreach (KeyValuePair<string, string> location in locations)
                {
                    // Only forms that closed in this run are written; registry values for other
                    // IDs are left as they were.
                    key.SetValue(location.Key, location.Value);
                }
            }
        }
    }
}

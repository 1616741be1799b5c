using System;
using System.Windows.Forms;
using WMPLib;

namespace SelroVo
{
    public class FormPreviewPlay : Form
    {
        public Form1 MainWindow { get; set; }
        public WMPPlayState PlayerState { get { throw new NotImplementedException("issue 7"); } }
        public double PlayerTime { get; set; }
        public string PlaybackFile { get; set; }
        public int BackgroundBrightness { get; set; }
        public void SetBackground(string filename) { throw new NotImplementedException("issue 7"); }
        public void PausePlayback() { throw new NotImplementedException("issue 7"); }
        public void UnpausePlayback() { throw new NotImplementedException("issue 7"); }
        public void StopPlayback() { throw new NotImplementedException("issue 7"); }
        public void glInvalidate() { throw new NotImplementedException("issue 7"); }
    }
}

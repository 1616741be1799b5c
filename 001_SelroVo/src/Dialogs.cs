using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    public class FormSelectPreview : Form
    {
        public string SelectedName { get { throw new NotImplementedException("issue 9"); } }
    }

    public class FormPaletteListDialog : Form
    {
    }

    public class FormPreviewListDialog : Form
    {
    }

    public class FormWelcome : Form
    {
    }

    public class FormXlightsImport : Form
    {
        public PreviewClass Preview { get; set; }
        public Dictionary<int, string> GetMapping() { throw new NotImplementedException("issue 10"); }
        public System.Xml.Linq.XDocument xLightsXML { get; private set; }
    }

    public class FormSEChannelMigration : Form
    {
        public void SetSequence(SequenceClass seq) { throw new NotImplementedException("issue 10"); }
        public List<SequencePropPE> GetCheckedSeqProps() { throw new NotImplementedException("issue 10"); }
    }

    public class FormSEChannelDelete : Form
    {
        public void SetSequence(SequenceClass seq) { throw new NotImplementedException("issue 10"); }
        public List<SequencePropPE> GetCheckedSeqProps() { throw new NotImplementedException("issue 10"); }
    }

    public class FormCalcIntensityWait : Form
    {
        public List<SequencePropPE> MigrationList { get; set; }
        public List<SequencePropPE> RemovalList { get; set; }
        public string LastErrorMessage { get; private set; }
    }

    public static class InputBox
    {
        public static DialogResult ShowDialog(string title, string prompt, string defaultValue, out string value) { throw new NotImplementedException("issue 8"); }
        public static DialogResult ShowDialog(string title, string prompt, out string value) { throw new NotImplementedException("issue 6"); }
    }

    public class VisualEffectsMenuItem
    {
        public VisualEffectsMenuItem(string effect, int x, int y, int width, int height) { throw new NotImplementedException("issue 7"); }
        public string Effect { get; private set; }
        public bool Contains(int x, int y) { throw new NotImplementedException("issue 7"); }
    }
}

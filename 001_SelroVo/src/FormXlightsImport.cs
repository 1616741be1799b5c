using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    public class FormXlightsImport : Form
    {
        public PreviewClass Preview { get; set; }
        public Dictionary<int, string> GetMapping() { throw new NotImplementedException("issue 10"); }
        public System.Xml.Linq.XDocument xLightsXML { get; private set; }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    public class VisualEffectsMenuItem
    {
        public VisualEffectsMenuItem(string effect, int x, int y, int width, int height) { throw new NotImplementedException("issue 7"); }
        public string Effect { get; private set; }
        public bool Contains(int x, int y) { throw new NotImplementedException("issue 7"); }
    }
}

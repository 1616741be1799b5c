using System;
using System.Windows.Forms;
using OpenTK;

namespace SelroVo
{
    public class FormBase : Form
    {
        public string SaveLocationID { get; set; }

        protected void SetupViewport(GLControl glControl)
        {
            throw new NotImplementedException("issue 5");
        }
    }

    public static class FormLocations
    {
        public static void Save()
        {
            throw new NotImplementedException("issue 5");
        }
    }
}

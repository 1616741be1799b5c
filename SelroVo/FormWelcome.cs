/*
 * Fixed welcome dialog with getting-started steps; its Close button shuts the form.
 */
using System;
using System.Windows.Forms;

namespace SelroVo
{
    public partial class FormWelcome : Form
    {
        public FormWelcome()
        {
            InitializeComponent();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

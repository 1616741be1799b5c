using System.Windows.Forms;

namespace SelroVo
{
    /// <summary>Migration tool "Remove prop channel data from Sequence Editor": the same list of props as FormSEChannelMigration, to remove their data from the Sequence Editor file</summary>
    public class FormSEChannelDelete : FormSEChannelMigration
    {
        public FormSEChannelDelete()
        {
            // The base constructor has already run InitializeComponent, so these texts replace its
            // import wording; labelInfo and buttonOK are protected for this.
            labelInfo.Text = "These Pixel Editor props have channels with data in the Sequence Editor. Check the props whose channel data is to be removed from the Sequence Editor sequence (a backup copy is saved first):";
            buttonOK.Text = "Remove";
            Name = "FormSEChannelDelete";
            Text = "Remove Prop Channel Data From Sequence Editor";
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenteTro;

namespace SelroVo
{
    /// <summary>
    /// Copies the Sequence Editor data of the props in MigrationList into their Pixel Editor data, or removes the data of the
    /// props in RemovalList from the Sequence Editor file, showing its progress. DialogResult OK when done, Abort with
    /// LastErrorMessage on failure.
    /// </summary>
    public partial class FormCalcIntensityWait : Form
    {
        public FormCalcIntensityWait()
        {
            InitializeComponent();
        }

        public List<SequencePropPE> MigrationList { get; set; }
        public List<SequencePropPE> RemovalList { get; set; }
        public string LastErrorMessage { get; private set; }

        private void FormCalcIntensityWait_Shown(object sender, EventArgs e)
        {
            // One of the two lists must be set. MigrationList wins if both are.
            List<SequencePropPE> seqprops = MigrationList ?? RemovalList;
            labelStatus.Text = (MigrationList != null) ? "Copying Sequence Editor data into the Pixel Editor..." : "Removing prop channel data from the Sequence Editor...";
            // At least 1, so an empty list still shows an empty bar. With n props the bar runs
            // 0..n, one step per prop.
            progressBar.Maximum = Math.Max(1, seqprops.Count);
            // The work below runs on the UI thread inside Shown, so the label and the bar repaint
            // only when forced.
            Refresh();

            try
            {
                if (seqprops.Count > 0)
                {
                    // One transaction covers every prop, taken from the first prop's Sequence.
                    using (seqprops[0].Sequence.StartTransaction(""))
                    {
                        foreach (SequencePropPE seqprop in seqprops)
                        {
                            if (MigrationList != null)
                            {
                                seqprop.CopySEChannelData();
                            }
                            else
                            {
                                seqprop.RemoveSEChannelData();
                            }
                            progressBar.Value++;
                            progressBar.Refresh();
                        }
                    }
                }
                // Setting DialogResult closes the dialog. Its control box is hidden, so this is
                // the only way out.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                LastErrorMessage = ex.Message;
                DialogResult = DialogResult.Abort;
            }
        }
    }
}

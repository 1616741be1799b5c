/*
 * Lets the user open the preview designer for the current sequence or pick a different preview for
 * it. ShowDesignView stops with a message when the sequence has no preview. Otherwise it shows the
 * design dialog modally, then saves the shared objects and restarts the background intensity
 * calculation. ChangePreview acts only when the picker returns OK: it calls AssignPreview, then
 * recalculates and invalidates the grid so it repaints. AssignPreview saves each bound prop as XML
 * before SetPreview and afterwards reads that XML into the matching new props.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ZenteTro;

namespace SelroVo
{
    public partial class PE_SequenceTab_Control : UserControl
    {
        public void ShowDesignView()
        {
            if (!m_seq.HasPreview)
            {
                MessageBox.Show("No preview has been assigned to this sequence.\nPlease select Sequence > Assign Preview from the menu to assign a preview.", "Preview Design");
                return;
            }

            using (FormPreviewDesign dialog = new FormPreviewDesign(m_seq.Preview) { StartPosition = FormStartPosition.CenterParent })
            {
                dialog.ShowDialog(this);
            }
            // Runs however the dialog was closed, since its result is not checked.
            SharedObjects.Save();
            CalcIntensityData.BackgroundCalc(m_seq);
        }

        public void ChangePreview()
        {
            using (FormSelectPreview dialog = new FormSelectPreview { StartPosition = FormStartPosition.CenterParent })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                AssignPreview(m_seq, dialog.SelectedName);
            }
            // Not reached on cancel, because of the early return above.
            CalcIntensityData.BackgroundCalc(m_seq);
            glControlGrid.Invalidate();
        }

        /// <summary>
        /// Gives the sequence another preview; the events of a prop that leaves go to the prop of the new preview
        /// with the same id, else the same name (as when a sequence file is read)
        /// </summary>
        private static void AssignPreview(SequenceClass seq, string previewName)
        {
            // Only props bound to a prop or group are kept; each is written to an XML string now
            // because SetPreview may replace them.
            List<SequencePropBase> oldProps = seq.SeqPropList.Where(seqprop => seqprop.PropOrGroup != null).ToList();
            Dictionary<SequencePropBase, string> oldXml = new Dictionary<SequencePropBase, string>();
            foreach (SequencePropBase seqprop in oldProps)
            {
                StringWriter text = new StringWriter();
                using (XmlWriter xml = XmlWriter.Create(text))
                {
                    seqprop.WriteXml(xml);
                }
                oldXml.Add(seqprop, text.ToString());
            }

            seq.SetPreview(previewName);

            // Props that were already in the list before SetPreview are skipped, so only newly
            // created entries take old data.
            foreach (SequencePropBase seqprop in seq.SeqPropList.Where(seqprop => seqprop.PropOrGroup != null && !oldProps.Contains(seqprop)))
            {
                // A match by id wins over a match by name; the Contains check limits candidates to
                // old props that have left the list.
                SequencePropBase oldProp = oldProps.Find(p => p.PropId == seqprop.PropId && !seq.SeqPropList.Contains(p))
                                        ?? oldProps.Find(p => p.PropName == seqprop.PropName && !seq.SeqPropList.Contains(p));
                if (oldProp != null)
                {
                    using (XmlReader xml = XmlReader.Create(new StringReader(oldXml[oldProp])))
                    {
                        seqprop.ReadXml(xml);
                    }
                }
            }
        }
    }
}

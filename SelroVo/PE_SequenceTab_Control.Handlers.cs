/*
 * Event handlers for the sequence editing screen's toolbar, menus and grid. Menu clicks toggle the
 * timing-lock and drag-with-timings settings, play buttons start a preview over a chosen range,
 * and view items add, update or delete prop views. The timing grid drop-down copies its check
 * marks from the properties each time it opens, so the menu shows changes made elsewhere. Dropping
 * string data onto the grid sets the selection fields and then calls AddEffect.
 */
using SelroVoControls;
using ZenteTro;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelroVo
{
    /// <summary>
    /// The control for the screen used to edit a sequence view of the sequence
    /// </summary>
    public partial class PE_SequenceTab_Control : UserControl
    {
        private void lockTimingsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The check mark is flipped here and the same value is pushed to the property, so the
            // menu and the setting stay in step.
            bool newState = !lockTimingsToolStripMenuItem1.Checked;
            lockTimingsToolStripMenuItem1.Checked = newState;
            this.TimingMarksLocked = newState;
        }
        private void dragEventsWithTimingsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            bool newState = !dragEventsWithTimingsToolStripMenuItem1.Checked;
            dragEventsWithTimingsToolStripMenuItem1.Checked = newState;
            this.DragEventsWithTimings = newState;
        }
        private void addViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddPropView();
        }
        private void updateViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdatePropView();
        }
        private void deleteViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeletePropView();
        }
        private void toolStripSplitButtonTimingGrid_DropDownOpening(object sender, EventArgs e)
        {
            lockTimingsToolStripMenuItem1.Checked = TimingMarksLocked;
            dragEventsWithTimingsToolStripMenuItem1.Checked = DragEventsWithTimings;
        }
        private void toolStripButtonPause_Click(object sender, EventArgs e)
        {
            // Pressing while paused gives Stopped; pressing in any other state gives Paused.
            PlayState = PlayState == PlayStateEnum.Paused ? PlayStateEnum.Stopped : PlayStateEnum.Paused;
        }
        private void toolStripButtonPlayAll_Click(object sender, EventArgs e)
        {
            PlayPreview(PlaybackRange.All);
        }
        private void toolStripButtonPlayFromHere_Click(object sender, EventArgs e)
        {
            PlayPreview(PlaybackRange.FromTimeMark);
        }
        private void toolStripButtonPlayToHere_Click(object sender, EventArgs e)
        {
            PlayPreview(PlaybackRange.ToTimeMark);
        }
        private void toolStripButtonPlayVisible_Click(object sender, EventArgs e)
        {
            PlayPreview(PlaybackRange.Visible);
        }
        private void previewDesignToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowDesignView();
        }
        private void assignPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangePreview();
        }
        private void glControlGrid_DragDrop(object sender, DragEventArgs e)
        {
            // The drop position comes in screen coordinates and is converted to grid client
            // coordinates before it is mapped to a row and a time.
            Point point = glControlGrid.PointToClient(new Point(e.X, e.Y));
            // The row comes from integer division by the item height, e.g. Y=45 with height 20
            // gives visible row 2, which is then offset by TopIndex.
            int visibleRow = point.Y / ListBoxProps.ItemHeight;
            int rows = VisiblePropCount();
            if (visibleRow >= 0 && visibleRow < rows)
            {
                int rowidx = visibleRow + ListBoxProps.TopIndex;
                // The visible rows can reach past the last list item, so the list index is checked
                // against the item count.
                if (rowidx < ListBoxProps.Items.Count)
                {
                    int idx = toolStripComboBoxTimingGrid.SelectedIndex;
                    int timingTime = timelineControl.Pixel2Centisecond(point.X);
                    // Finds the timing interval holding the drop time in the grid chosen in the
                    // combo box.
                    int timingidx = m_seq.FindTimingIndex(idx, timingTime);
 
                    // Select the edited row and time range
                    m_selectEndTime = m_seq.EndCentisecond(idx, timingidx);
                    m_selectStartTime = m_seq.StartCentisecond(idx, timingidx);
                    m_selectStartPropIdx = m_selectEndPropIdx = rowidx;

                    // The effect is added at full intensity at both its start and its end.
                    AddEffect(SequenceClass.MaxIntensity, SequenceClass.MaxIntensity);
                    glControlGrid.Invalidate();
                }
            }
        }

        private void glControlGrid_DragEnter(object sender, DragEventArgs e)
        {
            // Only drags that allow Copy and carry string data are accepted; for any other drag,
            // Effect is left as it was.
            if ((e.AllowedEffect & DragDropEffects.Copy) != 0 &&
                e.Data.GetDataPresent(typeof(String)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }
    }
}

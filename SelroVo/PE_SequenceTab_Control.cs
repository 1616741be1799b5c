/*
 * Handles a sequence-editing grid control: grid mouse-up, keyboard shortcuts, toolbar and menu
 * clicks, clipboard cut/copy/paste, the effect dialog and playback ticks. Most edit paths follow
 * the same steps: they check that a timing grid is selected and the sequence is loaded, and
 * validate the selection. OrderSelectionParms then turns the selection into a start/end time and
 * start/end row index, and the code loops over the ListBoxProps rows, skipping any that are not
 * SeqEventCollectionPE. The changes sit inside an m_seq transaction, after which the grid is
 * repainted and CalcIntensityData.BackgroundCalc starts. The current effect lives in
 * m_CurrentEffect and m_CurrentEffectString, set only through
 * SetCurrentEffect/UpdateCurrentEffect. Playback state is shared through PlayItem, m_LastPlayItem
 * and m_LastPlayState, which DoTick compares and records on every tick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;
using ZenteTro;
using LORDotNetShared;
using FenbeVio;
using System.Linq;
using OpenTK;

namespace SelroVo
{
    public partial class PE_SequenceTab_Control : UserControl
    {
        #region Mouse events
        /// <summary>
        /// A timing-mark drag takes precedence over everything else: the mark is moved to the
        /// release point. Otherwise, whichever toolbar radio button is checked picks the action.
        /// Off writes blanks (0 to 0), On writes full intensity, fade up goes 0 to max, fade down
        /// goes max to 0, and Select previews the effect under the selection.
        /// </summary>
        private void glControlGrid_MouseUp(object sender, MouseEventArgs e)
        {
            // The selection drag ends on every release, whichever branch runs below.
            DraggingSelection = false;
            if (DraggingTimingMark)
            {
                DraggingTimingMark = false;
                // Converts the release x pixel to a centisecond time, which becomes the mark's new
                // time.
                int newVal = timelineControl.Pixel2Centisecond(e.X);
                int selectedTimingIdx = toolStripComboBoxTimingGrid.SelectedIndex;
                // The drag flag is already cleared above, so an early return here still leaves the
                // control out of timing-mark drag mode.
                if (selectedTimingIdx < 0 || m_seq == null || !m_seq.IsLoaded)
                {
                    return;
                }
                SESequenceClass.TimingGrid timingGrid = m_seq.TimingGrid(selectedTimingIdx);
                // The mark being moved is found from the time where the drag started, by a
                // closest-index search bounded by the sequence length, not from the release
                // position.
                int idx = timingGrid.FindClosestTimingIndex(m_TimingMarkDragStart, m_seq.TotalCentiseconds);
                // MoveTimingMark returns false when the move would cross a neighbouring mark. The
                // selection is cleared only on success, because the cell boundaries under it have
                // changed.
                if (m_seq.MoveTimingMark(selectedTimingIdx, idx, newVal))
                {
                    ClearSelection();
                }
                else
                {
                    MessageBox.Show(this, "Cannot move one timing mark over another one", "Timing Mark Error",
                                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else if (toolStripRadioButtonOff.Checked)
            {
                AddEffect(0, 0);
            }
            else if (toolStripRadioButtonOn.Checked)
            {
                AddEffect(SequenceClass.MaxIntensity, SequenceClass.MaxIntensity);
            }
            else if (toolStripRadioButtonFadeUp.Checked)
            {
                AddEffect(0, SequenceClass.MaxIntensity);
            }
            else if (toolStripRadioButtonFadeDown.Checked)
            {
                AddEffect(SequenceClass.MaxIntensity, 0);
            }
            else if (toolStripRadioButtonSelect.Checked)
            {
                PlaySelection();
            }
            // Repaints in every case, including a refused timing-mark move.
            glControlGrid.Invalidate();
        }
        #endregion
        #region Select Row/Column/All

        /// <summary>
        /// Previews only when the selection lies within a single row. It asks that row for the
        /// effect around the selected time range, loads it as the current effect with its duration
        /// in timer ticks, and makes it the play item. Any running prop playback is stopped first,
        /// even if nothing ends up being previewed.
        /// </summary>
        private void PlaySelection()
        {
            // if we're currently playing then stop playback.
            if (IsPropPlaying())
                StopPlayback();
            string effect;
            int startTime;
            int endTime;
            int startIdx;
            int endIdx;
            OrderSelectionParms(out startTime, out endTime, out startIdx, out endIdx);
            // A negative start index means there is no selection. A selection spanning several
            // rows is ignored.
            if (startIdx < 0 || startIdx != endIdx)
            {
                return;
            }
            SeqEventCollectionPE pe = ListBoxProps.Items[startIdx] as SeqEventCollectionPE;
            if (pe == null)
            {
                return;
            }
            int eventStart;
            int eventEnd;
            // When GetEffectBoundary finds nothing, the current effect and PlayItem stay as they
            // were.
            if (pe.GetEffectBoundary(startTime, endTime, out effect, out eventStart, out eventEnd))
            {
                SetCurrentEffect(pe.PropOrGroup,
                                    effect,
                                    (eventEnd - eventStart) / EffectBaseClass.TimerCSec);
                PlayItem = m_CurrentEffect;
                // Clearing the last play item makes DoTick see PlayItem as changed, so the left
                // view is repainted on the next stopped tick.
                m_LastPlayItem = null;
            }

        }
        /// <summary>
        /// The string is stored before parsing, so HasCurrentEffect and ModifyEffects see the new
        /// value even when it is empty. The toolbar label reports either no effect or the effect's
        /// short name, and the effect is restarted only when the string is non-empty.
        /// </summary>
        public void UpdateCurrentEffect(string effectString, long newDuration)
        {
            m_CurrentEffectString = effectString;
            m_CurrentEffect.String2Parms(effectString, 0, newDuration);
            if (String.IsNullOrEmpty(effectString))
            {
                toolStripLabelEffectDescription.Text = "No Effect Selected";
            }
            else
            {
                // The label reads as the short name followed by " on " and the prop name, or just
                // the short name when no prop is attached.
                string text = (m_CurrentEffect.PropOrGroup == null) ? string.Empty :
                                        " on " + m_CurrentEffect.PropOrGroup.Name;
                toolStripLabelEffectDescription.Text =
                    m_CurrentEffect.ShortName() + text;
                m_CurrentEffect.Restart();
            }
        }
        /// <summary>
        /// The prop must be assigned before UpdateCurrentEffect, because the label built there
        /// reads m_CurrentEffect.PropOrGroup.
        /// </summary>
        public void SetCurrentEffect(IPropOrGroup prop, string effectString, long newDuration)
        {
            m_CurrentEffect.PropOrGroup = prop;
            UpdateCurrentEffect(effectString, newDuration);
        }
        /// <summary>
        /// Scans the selected rows from top to bottom and stops at the first row whose
        /// FindFirstEffect reports a hit. Because effect and duration are passed by ref, the
        /// caller's starting values survive when nothing is found. It returns false with no timing
        /// grid, no loaded sequence or an invalid selection.
        /// </summary>
        private bool FindFirstSelectedEffect(ref string effect, ref int duration)
        {
            int selectedTimingIdx = toolStripComboBoxTimingGrid.SelectedIndex;
            if (selectedTimingIdx < 0 || m_seq == null || !m_seq.IsLoaded)
            {
                return false;
            }
            if (!SelectionIsValid())
            {
                return false;
            }
            int startTime;
            int endTime;
            int startIdx;
            int endIdx;
            OrderSelectionParms(out startTime, out endTime, out startIdx, out endIdx);
            bool found = false;
            // The found test in the loop condition stops right after the first hit, so later rows
            // cannot overwrite effect and duration.
            for (int i = startIdx; i <= endIdx && !found; i++)
            {
                SeqEventCollectionPE pe = ListBoxProps.Items[i] as SeqEventCollectionPE;
                if (pe != null)
                {
                    found = pe.FindFirstEffect(startTime, endTime, ref effect, ref duration);
                }
            }
            return found;
        }
        /// <summary>
        /// Seeds the effect dialog with the first effect found in the selection, or, when there is
        /// none, with a null effect lasting the whole selection. After the user confirms, the
        /// effect is applied. The current effect is attached to the prop of the last selected row.
        /// </summary>
        private void FindThenModifyEffects()
        {
            string effect = null;
            int duration = 0;
            int startTime;
            int endTime;
            int startIdx;
            int endIdx;
            OrderSelectionParms(out startTime, out endTime, out startIdx, out endIdx);
            // A negative end index means there is no selection to work on.
            if (endIdx < 0)
            {
                return;
            }
            SeqEventCollectionPE pe = ListBoxProps.Items[endIdx] as SeqEventCollectionPE;
            if (pe == null)
            {
                return;
            }
            bool effectFound = FindFirstSelectedEffect(ref effect, ref duration);
            if (!effectFound)
            {
                // No existing effect, so the duration is the selection length in ticks. For
                // example, a selection from 0 to 200 centiseconds gives 200 / TimerCSec.
                duration = (endTime-startTime)/EffectBaseClass.TimerCSec;
            }
            SetCurrentEffect(pe.PropOrGroup, effect, duration);
            // On cancel or a missing preview nothing is written to the grid, although
            // SetCurrentEffect above has already replaced the current effect.
            if (!ShowEffectDialog())
            {
                return;
            }
            // When the selection held no effect, full-intensity events carrying the chosen effect
            // are added first, and then ModifyEffects runs over the same selection.
            if (!effectFound)
            {
                AddEffect(SequenceClass.MaxIntensity, SequenceClass.MaxIntensity);
            }
            ModifyEffects();
        }
        /// <summary>
        /// Replaces the effect on existing events in every selected PE row, using the current
        /// effect string. The count sums what each row's Modify reports. Zero changes produces a
        /// warning and skips the intensity recalculation, but the grid is still repainted.
        /// </summary>
        private void ModifyEffects()
        {
            int selectedTimingIdx = toolStripComboBoxTimingGrid.SelectedIndex;
            if (selectedTimingIdx < 0 || m_seq == null || !m_seq.IsLoaded)
            {
                return;
            }
            if (!SelectionIsValid())
            {
                MessageBox.Show("Select one or more cells on the grid first.", "Error");
                return;
            }
            if (string.IsNullOrEmpty(m_CurrentEffectString))
            {
                MessageBox.Show("You must choose an effect first by clicking on the Effect button.", "Error");
                return;
            }
            int startTime;
            int endTime;
            int startIdx;
            int endIdx;
            OrderSelectionParms(out startTime, out endTime, out startIdx, out endIdx);
            int count = 0;
            // All row edits share one transaction scope, which closes when the using block ends.
            using (m_seq.StartTransaction(""))
            {
                for (int i = startIdx; i <= endIdx; i++)
                {
                    SeqEventCollectionPE pe = ListBoxProps.Items[i] as SeqEventCollectionPE;
                    if (pe != null)
                    {
                        count += pe.Modify(startTime, endTime, m_CurrentEffectString);
                    }
                }
            }
            // Zero means no row reported a change. The message says events must lie completely
            // inside the selection.
            if (count == 0)
            {
                MessageBox.Show("No effects were changed.\nEffects to be changed must be completely contained within the selection box.", "Warning");
            }
            else
            {
                CalcIntensityData.BackgroundCalc(m_seq);
            }
            glControlGrid.Invalidate();
        }

        /// <summary>
        /// Writes an event with the given start and end intensities over the selected time range on
        /// every selected PE row. Blanks (0 to 0) may be written without a current effect. Any
        /// non-zero intensity needs an effect string, otherwise the user is told and nothing
        /// changes.
        /// </summary>
        private void AddEffect(int startIntensity, int endIntensity)
        {
            int selectedTimingIdx = toolStripComboBoxTimingGrid.SelectedIndex;
            if (selectedTimingIdx < 0 || m_seq == null || !m_seq.IsLoaded)
            {
                return;
            }
            if (!SelectionIsValid())
            {
                MessageBox.Show("Select one or more cells on the grid first.", "Error");
                return;
            }
            // For blanks this may be null or empty, and it is passed to Add as it is.
            string effect = m_CurrentEffectString;
            // always add a blank for 0%
            if (startIntensity != 0 || endIntensity != 0)
            {
                if (string.IsNullOrEmpty(effect))
                {
                    MessageBox.Show("You must choose an effect first by clicking on the Effect button.", "Error");
                    return;
                }
            }
            int startTime;
            int endTime;
            int startIdx;
            int endIdx;
            OrderSelectionParms(out startTime, out endTime, out startIdx, out endIdx);
            // The using statement has no braces, so only the for loop runs inside the transaction.
            // The repaint and BackgroundCalc run after it has closed.
            using (m_seq.StartTransaction(""))
                for (int i = startIdx; i <= endIdx; i++)
                {
                    SeqEventCollectionPE pe = ListBoxProps.Items[i] as SeqEventCollectionPE;
                    if (pe != null)
                    {
                        // Rows that are not SeqEventCollectionPE are skipped without notice.
                        pe.Add(startTime, endTime, startIntensity, endIntensity, effect);
                    }
                }
            glControlGrid.Invalidate();
            CalcIntensityData.BackgroundCalc(m_seq);
        }
        /// <summary>
        /// Stretches the selection over all rows while keeping its direction. A forward selection
        /// becomes 0 to last, and a reversed one becomes last to 0. If the first prop is sequenced
        /// by the pixel editor, trailing props that are not are trimmed off. For example, with
        /// props [PE, PE, other] the last index becomes 1.
        /// </summary>
        private void SelectColumn()
        {
            int lastPropIdx = PropCount() - 1;
            if (!SelectionIsValid() || lastPropIdx < 0)
            {
                return;
            }
            if (m_GridProps[0].SequencedByPixelEditor)
            {
                // This loop ends because index 0 meets the condition, which was checked just
                // above.
                while (!m_GridProps[lastPropIdx].SequencedByPixelEditor)
                {
                    lastPropIdx--;
                }
            }
            if (m_selectStartPropIdx <= m_selectEndPropIdx)
            {
                m_selectStartPropIdx = 0;
                m_selectEndPropIdx = lastPropIdx;
            }
            else
            {
                m_selectStartPropIdx = lastPropIdx;
                m_selectEndPropIdx = 0;
            }
            glControlGrid.Invalidate();
        }
        /// <summary>
        /// Stretches the selection over the whole sequence length, 0 to TotalCentiseconds, keeping
        /// the current direction just as SelectColumn does.
        /// </summary>
        private void SelectRow()
        {
            if (!SelectionIsValid())
            {
                return;
            }
            if (m_selectStartTime <= m_selectEndTime)
            {
                m_selectStartTime = 0;
                m_selectEndTime = m_seq.TotalCentiseconds;
            }
            else
            {
                m_selectStartTime = m_seq.TotalCentiseconds;
                m_selectEndTime = 0;
            }
            glControlGrid.Invalidate();
        }

        #endregion
        #region Shortcuts & Edit Menu

        /// <summary>
        /// Maps key combinations to actions and returns true when handled, or false so the caller
        /// can pass the key on. The whole value, modifiers included, must match a case, so unlisted
        /// combinations such as Ctrl+Shift+C fall to default. In the Shift+N/U/D cases, the effect
        /// is applied only if the dialog is confirmed.
        /// </summary>
        public bool ProcessKey(Keys keyData)
        {
            switch (keyData)
            {
                // Going by the help text, the Shift variants pass false as the first argument to
                // expand the selection, and Home/End pass true as the second argument to jump to
                // the first or last column.
                case Keys.Right | Keys.Shift:
                    MoveSelectionRight(false, false);
                    break;
                case Keys.End | Keys.Shift:
                    MoveSelectionRight(false, true);
                    break;
                case Keys.Right:
                    MoveSelectionRight(true, false);
                    break;
                case Keys.End:
                    MoveSelectionRight(true, true);
                    break;
                case Keys.Left | Keys.Shift:
                    MoveSelectionLeft(false, false);
                    break;
                case Keys.Home | Keys.Shift:
                    MoveSelectionLeft(false, true);
                    break;
                case Keys.Left:
                    MoveSelectionLeft(true, false);
                    break;
                case Keys.Home:
                    MoveSelectionLeft(true, true);
                    break;
                case Keys.Up | Keys.Shift:
                    MoveSelectionUp(false);
                    break;
                case Keys.Up:
                    MoveSelectionUp(true);
                    break;
                case Keys.Down | Keys.Shift:
                    MoveSelectionDown(false);
                    break;
                case Keys.Down:
                    MoveSelectionDown(true);
                    break;
                case Keys.C:
                    SelectColumn();
                    break;
                case Keys.R:
                    SelectRow();
                    break;
                case Keys.S:
                    SelectEffect();
                    break;
                case Keys.P:
                    ShowDesignView();
                    break;
                case Keys.E:
                    ShowEffectDialog();
                    break;
                case Keys.N:
                    AddEffect(SequenceClass.MaxIntensity, SequenceClass.MaxIntensity);
                    break;
                case Keys.N | Keys.Shift:
                    if (ShowEffectDialog())
                    {
                        AddEffect(SequenceClass.MaxIntensity, SequenceClass.MaxIntensity);
                    }
                    break;
                case Keys.U:
                    AddEffect(0, SequenceClass.MaxIntensity);
                    break;
                case Keys.D:
                    AddEffect(SequenceClass.MaxIntensity, 0);
                    break;
                case Keys.U | Keys.Shift:
                    if (ShowEffectDialog())
                    {
                        AddEffect(0, SequenceClass.MaxIntensity);
                    }
                    break;
                case Keys.D | Keys.Shift:
                    if (ShowEffectDialog())
                    {
                        AddEffect(SequenceClass.MaxIntensity, 0);
                    }
                    break;
                case Keys.M:
                    ModifyEffects();
                    break;
                case Keys.M | Keys.Shift:
                    FindThenModifyEffects();
                    break;
                // Delete writes blanks, which needs no current effect.
                case Keys.Delete:
                    AddEffect(0, 0);
                    break;
                // Ctrl+A selects the column and then the row, and each keeps its own direction.
                case Keys.A | Keys.Control:
                    SelectColumn();
                    SelectRow();
                    break;
                case Keys.S | Keys.Control:
                    SaveFile();
                    break;
                case Keys.X | Keys.Control:
                    ClipboardCut();
                    break;
                case Keys.C | Keys.Control:
                    ClipboardCopy();
                    break;
                case Keys.V | Keys.Control:
                    ClipBoardPaste();
                    break;
                case Keys.Y | Keys.Control:
                    redo();
                    break;
                case Keys.Z | Keys.Control:
                    undo();
                    break;
                default:
                    return false;
            }
            return true;
        }
        #endregion
        #region Undo, Cut, Copy, Paste

        /// <summary>
        /// Does nothing when there is nothing to undo. After an undo, the grid is repainted and
        /// intensity data is recalculated, as after any edit. redo below mirrors this.
        /// </summary>
        private void undo()
        {
            if (m_seq.HasUndoOperations)
            {
                m_seq.Undo();
                glControlGrid.Invalidate();
                CalcIntensityData.BackgroundCalc(m_seq);
            }
        }
        private void redo()
        {
            if (m_seq.HasRedoOperations)
            {
                m_seq.Redo();
                glControlGrid.Invalidate();
                CalcIntensityData.BackgroundCalc(m_seq);
            }
        }
        /// <summary>
        /// Copies first, then blanks the selected cells. AddEffect opens its own transaction inside
        /// this outer one.
        /// </summary>
        public void ClipboardCut()
        {
            ClipboardCopy();
            using (m_seq.StartTransaction(""))
            {
                AddEffect(0, 0);  // this will add blanks to selected cells
            }
         }
        /// <summary>
        /// Builds tab- and newline-separated text: one line per selected row, joined with "\n". In
        /// paste-by-cell mode, each row is split into one string per timing cell, joined with tabs.
        /// In the other modes, each row holds a single string for the whole time range.
        /// </summary>
        public void ClipboardCopy()
        {
            if (!SelectionIsValid())
            {
                return;
            }
            int startTime;
            int endTime;
            int startPropIdx;
            int endPropIdx;
            OrderSelectionParms(out startTime, out endTime, out startPropIdx, out endPropIdx);
            bool pasteByCell = CurrentPasteMode() == PasteMode.PasteByCell;
            int startTiming;
            bool lastCellPartial;
            int selectedTimingIdx = toolStripComboBoxTimingGrid.SelectedIndex;
            // Gets the index of the cell containing startTime. The loop below increments the index
            // before reading, so the first boundary it uses is the start of the next cell.
            m_seq.FindTimingIndex(selectedTimingIdx, startTime, out startTiming, out lastCellPartial);
            List<string> ClipRows = new List<string>();
            for (int i = startPropIdx; i <= endPropIdx; i++)
            {
                List<string> ClipboardCells = new List<string>();
                SeqEventCollectionBase coll = (SeqEventCollectionBase)ListBoxProps.Items[i];
                if (pasteByCell)
                {
                    int s = startTime;
                    int cellIdx = startTiming;
                    // Example: marks at 0, 50, 100 and 150, a selection of 20 to 120, and
                    // startTiming 0. If StartCentisecond gives 50, 100 and 150 for cells 1 to 3,
                    // the pieces are 20 to 50, 50 to 100 and 100 to 120, the last clamped by
                    // Math.Min.
                    while (s < endTime)
                    {
                        cellIdx++;
                        int CellEVEnd = Math.Min(endTime, m_seq.StartCentisecond(selectedTimingIdx, cellIdx));
                        ClipboardCells.Add(coll.Events2String(s, CellEVEnd));
                        s = CellEVEnd;
                    }
                }
                else
                {
                    ClipboardCells.Add(coll.Events2String(startTime, endTime));
                }
                ClipRows.Add(String.Join("\t", ClipboardCells));
            }
            Clipboard.SetText(String.Join("\n", ClipRows));
        }
        /// <summary>
        /// True when a non-empty effect string is loaded as the current effect.
        /// </summary>
        public bool HasCurrentEffect
        {
            get { return !String.IsNullOrEmpty(m_CurrentEffectString); }
        }
        /// <summary>
        /// Puts a single effect on the clipboard behind a fixed "00^" prefix. A null or empty
        /// effect leaves the clipboard untouched.
        /// </summary>
        public void ClipboardCopyEffect(String effect)
        {
            if (!String.IsNullOrEmpty(effect))
            {
                Clipboard.SetText("00^" + effect);
            }
        }
        public void ClipboardCopyCurrentEffect()
        {
            if (HasCurrentEffect)
            {
                ClipboardCopyEffect(m_CurrentEffectString);
            }
        }

        /// <summary>
        /// Splits the clipboard into rows by '\n' and columns by '\t', then pastes row by row onto
        /// PE rows starting at the top of the selection. Clipboard rows cycle, so fewer rows than
        /// targets repeat. The paste mode decides how each row's text fits the time range.
        /// Afterwards, the selection may grow to cover the pasted cells, and the result is
        /// repainted, recalculated and previewed.
        /// </summary>
        public void ClipBoardPaste()
        {
            if (!SelectionIsValid())
            {
                return;
            }
            if (!Clipboard.ContainsText())
            {
                return;
            }
            int startTime;
            int endTime;
            int startPropIdx;
            int endPropIdx;
            OrderSelectionParms(out startTime, out endTime, out startPropIdx, out endPropIdx);
            int selectedTimingIdx = toolStripComboBoxTimingGrid.SelectedIndex;
            int pasteTiming;
            bool pasteTimingPartial;
            m_seq.FindTimingIndex(selectedTimingIdx, startTime, out pasteTiming, out pasteTimingPartial);
            String[] ClipRows = Clipboard.GetText().Split('\n');
            int clipRowIdx = 0;
            int propIdx = startPropIdx;
            int pastedEnd = -1;  // end time of the last cell pasted
            // The target row count is the larger of the selection height and the clipboard line
            // count, capped at the last prop. For example, with a selection on rows 2 to 3, 4
            // lines and 10 props: min(9, max(3, 2+4-1)) = 5.
            int lastPropIdx = Math.Min(PropCount()-1, Math.Max(endPropIdx, startPropIdx + ClipRows.Length - 1));
            int maxTiming = m_seq.TimingCount(selectedTimingIdx);
            PasteMode mode = CurrentPasteMode();
            using (m_seq.StartTransaction(""))
                while (ClipRows[clipRowIdx].Length > 0 && propIdx <= lastPropIdx)
                {
                    SeqEventCollectionPE pe = ListBoxProps.Items[propIdx] as SeqEventCollectionPE;
                    if (pe != null)
                    {
                        String[] col = ClipRows[clipRowIdx].Split('\t');
                        switch (mode)
                        {
                            case PasteMode.PasteByCell:
                                int colIdx = 0;
                                int cellCount = 0;
                                int cellEnd;
                                int i = startTime;
                                int cellIdx = pasteTiming;
                                // Runs until the selection end is reached and every column has
                                // been pasted at least once. Columns cycle, so a short row repeats
                                // across a wide selection and a wide row extends past endTime. For
                                // example, 2 selected cells and 3 columns paste 3 cells.
                                while (i < endTime || cellCount < col.Length)
                                {
                                    cellIdx++;
                                    cellEnd = m_seq.StartCentisecond(selectedTimingIdx, cellIdx);
                                    pe.PasteCell(i, cellEnd, col[colIdx], false);
                                    i = cellEnd;
                                    colIdx = (colIdx + 1) % col.Length;
                                    cellCount++;
                                }
                                // Records where this row's last cell ended. Later rows overwrite
                                // it.
                                if (cellCount > 0)
                                {
                                    pastedEnd = i;
                                }
                                break;
                            case PasteMode.PasteByTime:
                                if (col.Length > 0)
                                {
                                    // The remaining modes use only the first column. By-time
                                    // passes true, stretch passes false, and repeat-to-fit calls
                                    // PasteCellRepeat.
                                    pe.PasteCell(startTime, endTime, col[0], true);
                                }
                                break;
                            case PasteMode.StretchToFit:
                                if (col.Length > 0)
                                {
                                    pe.PasteCell(startTime, endTime, col[0], false);
                                }
                                break;
                            case PasteMode.RepeatToFit:
                                if (col.Length > 0)
                                {
                                    pe.PasteCellRepeat(startTime, endTime, col[0]);
                                }
                                break;
                        }

                        // The clipboard row advances only when a PE row consumed it. Skipped rows
                        // do not use one up.
                        clipRowIdx = (clipRowIdx + 1) % ClipRows.Length;
                    }
                    propIdx++;
                }
            // pastedEnd stays -1 outside by-cell mode, so the selection is left alone there. In
            // by-cell mode, it extends to the last pasted cell and the last row visited.
            if (pastedEnd > 0)
            {
                m_selectEndTime = pastedEnd;
                m_selectEndPropIdx = propIdx - 1;
            }
            glControlGrid.Invalidate();
            CalcIntensityData.BackgroundCalc(m_seq);
            // The preview happens only when the selection covers a single row, which is
            // PlaySelection's own rule.
            PlaySelection();
        }

        #endregion

        #region Show Effect Dialog
        /// <summary>
        /// Requires a preview. It loads the preview name, the prop name, the current effect string
        /// and the expected ticks into the dialog. The prop comes from the first selected row when
        /// that row is a PE row, otherwise from the current effect. On OK, it stores the dialog's
        /// prop and effect string as the current effect. It returns false on a missing preview or a
        /// cancel.
        /// </summary>
        private bool ShowEffectDialog()
        {
            if (!m_seq.HasPreview)
            {
                MessageBox.Show(this, "You must assign a preview first.", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            m_EffectDialog.InfoText = string.Empty;
            m_EffectDialog.LoadPreviews(
                            new string[] { m_seq.Preview.Name });
            m_EffectDialog.ShowCancel = true;
            IPropOrGroup prop = m_CurrentEffect.PropOrGroup;
            if (SelectionIsValid())
            {
                int startTime;
                int endTime;
                int startIdx;
                int endIdx;
                SeqEventCollectionPE pe;
                OrderSelectionParms(out startTime, out endTime, out startIdx, out endIdx);
                pe = ListBoxProps.Items[startIdx] as SeqEventCollectionPE;
                if (pe != null)
                {
                    prop = pe.PropOrGroup;
                }
            }
            if (prop!=null)
            {
                m_EffectDialog.PropName = prop.Name;
            }
            // Captured before the dialog and reused afterwards, so choosing a new effect keeps the
            // current duration.
            long expectedTicks = m_CurrentEffect.expectedTicks;
            m_EffectDialog.LoadEffect(m_CurrentEffectString, expectedTicks);
            if (m_EffectDialog.ShowDialog(this) == DialogResult.Cancel)
            {
                return false;
            }

            SetCurrentEffect(m_EffectDialog.PropOrGroup, m_EffectDialog.GetEffectString(), expectedTicks);

            return true;
        }
        private void buttonEffect_Click(object sender, EventArgs e)
        {
            ShowEffectDialog();
        }
        #endregion

        #region List Box Mouse Move
        /// <summary>
        /// Hovering highlights the row under the mouse. IndexFromPoint returns ListBox.NoMatches
        /// (-1) away from items, so the selection is then left alone.
        /// </summary>
        private void ListBoxProps_MouseMove(object sender, MouseEventArgs e)
        {
            int idx = ListBoxProps.IndexFromPoint(e.Location);
            if (idx >= 0)
            {
                ListBoxProps.SelectedIndex = idx;
            }
        }
        #endregion
        #region Toolbar Buttons and Menu Items

        /// <summary>
        /// These toolbar and menu handlers route to the same methods the shortcut keys in
        /// ProcessKey use.
        /// </summary>
        private void cutToolStripButton_Click(object sender, EventArgs e)
        {
            ClipboardCut();
        }

        private void copyToolStripButton_Click(object sender, EventArgs e)
        {
            ClipboardCopy();
        }

        private void toolStripButtonUndo_Click(object sender, EventArgs e)
        {
            undo();
        }

        private void toolStripButtonRedo_Click(object sender, EventArgs e)
        {
            redo();
        }

        private void helpToolStripButton_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Shortcut keys:\r\n\r\n" +
                    "Arrow keys: move selection\r\n" +
                    "Home: move to first column\r\n" +
                    "End: move to last column\r\n" +
                    "Shift+arrow/home/end keys: expand selection\r\n" +
                    "C: select column\r\n" +
                    "R: select row\r\n" +
                    "S: select effect\r\n" +
                    "Ctrl+A: select all\r\n\r\n" +
                    "N: set selected cells to 100%\r\n" +
                    "DEL: set selected cells to 0%\r\n" +
                    "U: set selected cells to fade up\r\n" +
                    "D: set selected cells to fade down\r\n" +
                    "M: modify selected cells\r\n" +
                    "Shift+N/U/D/M: choose effect before applying\r\n\r\n" +
                    "E: select effect\r\n" +
                    "P: manage preview props\r\n\r\n" +
                    "Ctrl+S: save\r\n" +
                    "Ctrl+Z: undo\r\n" +
                    "Ctrl+Y: redo\r\n" +
                    "Ctrl+X: cut\r\n" +
                    "Ctrl+C: copy\r\n" +
                    "Ctrl+V: paste", "Help");
        }

        /// <summary>
        /// The menu intensities match the toolbar radio buttons: fade down is max to 0, fade up is
        /// 0 to max, On is max to max and Off is 0 to 0.
        /// </summary>
        private void toolStripMenuItemFadeDown_Click(object sender, EventArgs e)
        {
            AddEffect(SequenceClass.MaxIntensity, 0);
        }

        private void toolStripMenuItemFadeUp_Click(object sender, EventArgs e)
        {
            AddEffect(0, SequenceClass.MaxIntensity);
        }

        private void toolStripMenuItemOn_Click(object sender, EventArgs e)
        {
            AddEffect(SequenceClass.MaxIntensity, SequenceClass.MaxIntensity);
        }

        private void toolStripMenuItemOff_Click(object sender, EventArgs e)
        {
            AddEffect(0, 0);
        }

        private void toolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            undo();
        }

        private void toolStripMenuItemRedo_Click(object sender, EventArgs e)
        {
            redo();
        }

        private void toolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            ClipboardCut();
        }

        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            ClipboardCopy();
        }
        private void toolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            ClipBoardPaste();
        }

        private void toolStripMenuItemSelectEffect_Click(object sender, EventArgs e)
        {
            SelectEffect();
        }

        private void toolStripMenuItemSelectRow_Click(object sender, EventArgs e)
        {
            SelectRow();
        }

        private void toolStripMenuItemSelectCol_Click(object sender, EventArgs e)
        {
            SelectColumn();
        }

        private void toolStripMenuItemSelectAll_Click(object sender, EventArgs e)
        {
            SelectColumn();
            SelectRow();
        }
        /// <summary>
        /// Checks the menu items in a fixed order. By-cell is the default when none of the other
        /// three is checked.
        /// </summary>
        private PasteMode CurrentPasteMode()
        {
            if (toolStripMenuItemPasteByTime.Checked)
			{
                return PasteMode.PasteByTime;
			}
			else if (toolStripMenuItemStretchToFit.Checked)
			{
                return PasteMode.StretchToFit;
			}
			else if (toolStripMenuItemRepeatToFit.Checked)
			{
                return PasteMode.RepeatToFit;
			}
			else 
			{
                return PasteMode.PasteByCell;
			}

        }
        /// <summary>
        /// Each mode handler clears the other three mode items, making them act as a group. The
        /// clicked item's own check state is not set here.
        /// </summary>
        private void toolStripMenuItemPasteByCell_Click(object sender, EventArgs e)
        {
            toolStripMenuItemPasteByTime.Checked = false;
            toolStripMenuItemStretchToFit.Checked = false;
            toolStripMenuItemRepeatToFit.Checked = false;
        }

        private void toolStripMenuItemPasteByTime_Click(object sender, EventArgs e)
        {
            toolStripMenuItemPasteByCell.Checked = false;
            toolStripMenuItemStretchToFit.Checked = false;
            toolStripMenuItemRepeatToFit.Checked = false;
        }

        private void toolStripMenuItemStretchToFit_Click(object sender, EventArgs e)
        {
            toolStripMenuItemPasteByTime.Checked = false;
            toolStripMenuItemPasteByCell.Checked = false;
            toolStripMenuItemRepeatToFit.Checked = false;
        }
        private void toolStripMenuItemRepeatToFit_Click(object sender, EventArgs e)
        {
            toolStripMenuItemPasteByTime.Checked = false;
            toolStripMenuItemStretchToFit.Checked = false;
            toolStripMenuItemPasteByCell.Checked = false;
        }
        private void toolStripSplitButtonPaste_ButtonClick(object sender, EventArgs e)
        {
            ClipBoardPaste();
        }

        #endregion
        /// <summary>
        /// A public way to repaint the grid without changing any data.
        /// </summary>
        public void RedrawGrid()
        {
            glControlGrid.Invalidate();
        }
        #region Playback
        /// <summary>
        /// The object whose DoTick drives playback. PlaySelection sets it to the current effect.
        /// </summary>
        public IPropPlayback PlayItem
        {
            get;
            set;
        }
        /// <summary>
        /// True only while playing with a SequencePropPE play item. Other play items do not count,
        /// so PlaySelection stops only this kind of playback.
        /// </summary>
        public bool IsPropPlaying()
        {
            return PlayState == PlayStateEnum.Playing && PlayItem != null && PlayItem is SequencePropPE;
        }
        /// <summary>
        /// In the main window, the left view is refreshed through SafeInvoke. In a separate window,
        /// the playback dialog repaints instead. Any other location draws nothing.
        /// </summary>
        private void InvalidatePreview(PlaybackLocationEnum PlaybackLocation)
        {
            switch (PlaybackLocation)
            {
                case PlaybackLocationEnum.MainWindow:
                    m_glLeft.SafeInvoke(d => d.Refresh());
                    break;
                case PlaybackLocationEnum.SeparateWindow:
                    m_PlaybackDialog.glInvalidate();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Runs a per-tick state machine whose cases are tried in order. During prop playback, it
        /// advances PlayItem when the tick is in range and repaints the graph and preview. While
        /// playing otherwise, or on the first tick after leaving a non-stopped state, it only
        /// repaints. When stopped with a play item, DoTick(-1) clears it, and the left view is
        /// repainted only if the item changed. When stopped with no item after having had one, both
        /// views repaint.
        /// </summary>
        internal void DoTick(PlaybackLocationEnum PlaybackLocation)
        {
            if (IsPropPlaying())
            {
                // Ticks outside 0 to TotalTicks-1 skip advancing but still repaint.
                if (m_CurrentTick >= 0 && m_CurrentTick < m_seq.TotalTicks)
                {
                    PlayItem.DoTick(m_CurrentTick);
                }
                m_glRight.Invalidate(); // show progress on intensity graph
                InvalidatePreview(PlaybackLocation);
            }
            else if (PlayState == PlayStateEnum.Playing || m_LastPlayState != PlayStateEnum.Stopped)
            {
                m_glRight.Invalidate(); // show progress on intensity graph
                InvalidatePreview(PlaybackLocation);
            }
            else if (PlayItem != null)
            {
                PlayItem.DoTick(-1); // clear playback
                m_glRight.Invalidate(); // show progress on intensity graph
                if (!ReferenceEquals(m_LastPlayItem, PlayItem))
                {
                    m_glLeft.Invalidate(); // clear playback
                }
            }
            else if (m_LastPlayItem != null)
            {
                m_glLeft.Invalidate(); // clear playback
                m_glRight.Invalidate(); // show progress on intensity graph
            }
            // Recorded last, so the next tick compares against the state as it stood at the end of
            // this tick.
            m_LastPlayItem = PlayItem;
            m_LastPlayState = PlayState;
        }
        /// <summary>
        /// The left view shows the live preview only when playback is not stopped and is located in
        /// the main window. Otherwise, it paints the effect selection at the view's size.
        /// </summary>
        internal void PaintLeftWindow(PlaybackLocationEnum PlaybackLocation)
        {
            if (PlayState != PlayStateEnum.Stopped && PlaybackLocation == PlaybackLocationEnum.MainWindow)
            {
                PaintPreview(m_glLeft);
            }
            else
            {
                PaintEffectsSelection(m_glLeft.Size);
            }
        }
        /// <summary>
        /// Draws all sequence props at the current tick. The check is repeated here, so a stopped
        /// state draws nothing.
        /// </summary>
        private void PaintPreview(OpenTK.GLControl glControl)
        {
            if (PlayState != PlayStateEnum.Stopped)
			{
                SharedOutput.PaintPreview(m_seq.SeqPropList, m_CurrentTick, glControl.Size, CommClient.Enabled);
            }
        }
        #endregion
    }
}

/*
 * Drives sequence playback and the effect thumbnail picker for this tab, along with xLights
 * import, timing-mark and prop-view menus, Sequence Editor migration and disposal. Each paint of
 * the right window calls UpdatePlayState, which moves m_CurrentTick forward by one per paint or
 * follows the music player's clock. Playback stops once the tick reaches the sequence end or
 * passes m_EndTick. The PlayState setter is the single place where the music player, the lights
 * and the timing mark are brought in line with a state change. PlayPreview sets the tick range and
 * starts music before it switches to Playing, and StopPlayback ends any run through that same
 * setter.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WMPLib;
using System.Collections.Generic;

using FenbeVio;
using LORDotNetShared;
using ZenteTro;
using OpenTK.Graphics.OpenGL;
using OpenTK;
using System.ComponentModel;
using System.Xml.Linq;
using System.Linq;
using SelroVoControls;

namespace SelroVo
{
public partial class PE_SequenceTab_Control : UserControl
    {
        internal void PaintRightWindow(GLControl glControl)
        {
            // Advance the tick before drawing, so the mark and the mix below show the frame for
            // this paint.
            UpdatePlayState();
            if (PlayState != PlayStateEnum.Stopped)
                DrawTimingMark();

            if (PlayItem != null && PlayItem.PropOrGroup != null)
            {
                // Fit the view to the playing prop's bounds, then paint its current frame, also
                // sending it to the lights when the comm client is enabled.
                RectangleF rect = SharedOutput.SetScaleForEffectPlayback(PlayItem.PropOrGroup, glControl.Size);
                SharedOutput.PaintMix(PlayItem, MixChannel.SecondLayer, rect, CommClient.Enabled);
            }
        }

        internal void PreviewPlay_Paint(GLControl glControl)
        {
            PaintPreview(glControl);
        }

        /// <summary>
        /// Converts player seconds to sequence ticks, rounding to the nearest tick. With a 50 ms
        /// timer, 2.5 s gives 2500 / 50 = 50 ticks. PlayPreview uses the inverse formula to seek
        /// the player.
        /// </summary>
        int Seconds2Tick(double seconds)
        {
            return Convert.ToInt32(seconds * 1000 / FenbeVio.EffectBaseClass.TimerMilliseconds);
        }

        internal void UpdateBrightness(int newValue)
        {
            m_seq.PlaybackBrightness = newValue;
        }
        PlayStateEnum PlayState
        {
            get { return _playState; }
            // Setting the same state again does nothing, so repeated Stopped assignments do not
            // stop music or turn the lights off twice.
            set
            {
                if (_playState == value) return;
                // Pause and resume are passed to the music player only from its matching state, so
                // a player that has already ended is left alone.
                if (m_seq.HasMusicFile)
                {
                    if (m_PlaybackDialog.PlayerState == WMPPlayState.wmppsPaused &&
                        value == PlayStateEnum.Playing)
                    {
                        m_PlaybackDialog.UnpausePlayback();
                    }
                    if (m_PlaybackDialog.PlayerState == WMPPlayState.wmppsPlaying &&
                        value == PlayStateEnum.Paused)
                    {
                        m_PlaybackDialog.PausePlayback();
                    }
                }
                // The new state is stored before the stop handling below, so DrawTimingMark sees
                // Stopped and only erases the old mark.
                _playState = value;
                if (_playState == PlayStateEnum.Stopped)
                {
                    if (m_seq.HasMusicFile)
                        m_PlaybackDialog.StopPlayback();
                    PlayItem = null;
                    DrawTimingMark();
                    glControlGrid.Invalidate();
                    timelineControl.Invalidate();
                    if (CommClient.Enabled)
                        CommClient.LightsOff();
                }
                // Pause is available only while playing or paused.
                toolStripButtonPause.Enabled = (_playState != PlayStateEnum.Stopped);
            }
        }

        /// <summary>
        /// Called once per paint of the right window; this call is the only thing that moves
        /// playback forward.
        /// </summary>
        private void UpdatePlayState()
        {
            if (PlayState == PlayStateEnum.Stopped)
            {
                return;
            }

            // The player state is read before the lock is taken; inside the lock the tick is
            // updated and the end checks run as one step.
            bool MusicFile = m_seq.HasMusicFile;
            WMPPlayState ps = m_PlaybackDialog.PlayerState;
            lock (playstateLock)
            {
                if (MusicFile)
                {

                    // Once the player has stopped or the media has ended, for example with music
                    // shorter than the sequence, ticks advance one per paint as if there were no
                    // music.
                    if (ps == WMPPlayState.wmppsStopped || ps == WMPPlayState.wmppsMediaEnded)
                    { 
                        if (PlayState != PlayStateEnum.Paused)
                        {
                            m_CurrentTick++;

                        }
                    }
                    else if (ps == WMPPlayState.wmppsPlaying)
                    {
                        int playerTick = Seconds2Tick(m_PlaybackDialog.PlayerTime);

                        // The tick follows the player only forward, so a player time that reads
                        // slightly behind never moves playback backwards.
                        if (playerTick >= m_CurrentTick)
                        {
                            m_CurrentTick = playerTick;
                        }

                    }
                }
                else
                {
                    // With no music, one tick passes per paint unless paused, so playback speed
                    // depends on the paint rate.
                    if (PlayState != PlayStateEnum.Paused)
                    {
                        m_CurrentTick++;

                    }
                }
                // Playback ends at the end of the sequence or just past the requested range end.
                // Assigning Stopped here runs the full stop path in the setter while the lock is
                // held.
                if (m_CurrentTick >= m_seq.TotalTicks || m_CurrentTick > m_EndTick)
                {
                    PlayState = PlayStateEnum.Stopped;

                }
            }

        }

        /// <summary>
        /// Draws a grid of thumbnails, one for each effect related to the current effect's prop,
        /// and rebuilds visualEffectsMenu so FindThumbnail can map clicks back to effects. Only
        /// manual props are handled, and only when the control is at least 20×20 pixels.
        /// </summary>
        internal void PaintEffectsSelection(Size ctrlSize)
        {
            IPropOrGroup iPropOrGroup = m_CurrentEffect.PropOrGroup;
            if (iPropOrGroup == null ||
                iPropOrGroup.SequenceMethod != PropSequenceMethod.Manual ||
                ctrlSize.Width < 20 || ctrlSize.Height < 20)
            {
                return;
            }
            List<String> list = m_seq.GetEffectsRelatedToProp(iPropOrGroup).ToList();

            const float RECT_BORDER = 0.05f;
            float left = iPropOrGroup.propBoundaryLeft;
            float bottom = iPropOrGroup.propBoundaryBottom;
            float width = iPropOrGroup.propBoundaryRight - left;
            float height = iPropOrGroup.propBoundaryTop - bottom;
            // Each cell is the prop's bounds grown by 5%, with each side at least 0.01. The offset
            // centres the prop inside its cell.
            float sqrWidth = Math.Max(0.01f, width) * (1 + RECT_BORDER);
            float sqrHeight = Math.Max(0.01f, height) * (1 + RECT_BORDER);
            PointF offset = new PointF((sqrWidth - width) / 2, (sqrHeight - height) / 2);

            RectangleF v = new RectangleF();
            // View height is negative because Y runs downward from the prop's top edge. Example:
            // bounds 2×1 give a 2.1×1.05 cell and take the wide branch. On a 600×300 control with
            // aspect 1 that is 600/2/75 + 1 = 5 columns, so the view is 10.5 wide and −min(15.75,
            // 5.25) = −5.25 tall.
            if (sqrHeight > sqrWidth)
            {
                //tall rectangle described by square
                //solve for number of rows to draw
                int numrows = (int)((double)ctrlSize.Height / (sqrHeight / sqrWidth) / 75d * m_seq.Preview.AspectRatio) + 1;

                v.Height = -sqrHeight * numrows;
                v.Width = Math.Min(sqrWidth * ctrlSize.Width / 20f,
                                   -v.Height * ctrlSize.Width / ctrlSize.Height / (float)m_seq.Preview.AspectRatio);
            }
            else
            {
                //wide rectangle described by square
                //solve for number of columns to draw
                int numcolumns = (int)((double)ctrlSize.Width / (sqrWidth / sqrHeight) / 75d / m_seq.Preview.AspectRatio) + 1;

                v.Width = sqrWidth * numcolumns;
                v.Height = -Math.Min(sqrHeight * ctrlSize.Height / 20f,
                                    v.Width * ctrlSize.Height / ctrlSize.Width * (float)m_seq.Preview.AspectRatio);
            }
            v.X = iPropOrGroup.propBoundaryLeft;
            v.Y = iPropOrGroup.propBoundaryTop;

            GL.LineWidth(1);
            GL.Ortho(v.Left, v.Right, v.Bottom, v.Top, -1, 1);       // 2D ortho view

            visualEffectsMenu.Clear();
            rgbEffectsMixClass ec = new rgbEffectsMixClass(iPropOrGroup);
            RectangleF tmp = new RectangleF();
            RectangleF cur = new RectangleF();
            RectangleF playingRect = new RectangleF();
            tmp.Y = 0;
            // tmp's size is one control pixel in view units, and it travels to PaintMix through
            // cur.
            tmp.Width = v.Width / ctrlSize.Width;
            tmp.Height = -v.Height / ctrlSize.Height;

            int listCount = 0;
            int listTotal = list.Count();
            float maxWidth = v.Width - sqrWidth;
            // Pixel size of one cell, used for hit testing. In the example above this is
            // 600·2.1/10.5 = 120 by 300·1.05/5.25 = 60.
            int hSize = (int)(ctrlSize.Width * sqrWidth / v.Width);
            int vSize = Math.Abs((int)(ctrlSize.Height * sqrHeight / v.Height));
            // Rows fill downward until the view height or the list runs out. The do loop below
            // relies on this check to run with at least one effect left.
            while (tmp.Y >= v.Height && listCount < listTotal)
            {
                tmp.X = 0;
                do
                {
                    // The same mix object is reloaded from each effect string, then ticked through
                    // frames 0 to RecommendedThumbnailFrame inclusive so the thumbnail shows that
                    // frame.
                    ec.String2Parms(list[listCount], 0, 100);
                    //paint entire effect progression for thumbnail
                    int endframe = ec.RecommendedThumbnailFrame;
                    for (int ctr = 0; ctr <= endframe; ctr++)
                    {
                        ec.DoTick();
                    }
                    cur = tmp;
                    cur.X += offset.X;
                    cur.Y -= offset.Y;
                    SharedOutput.PaintMix(ec, MixChannel.SecondLayer, cur, false);

                    // Only the thumbnail of the effect being previewed gets the yellow outline
                    // drawn after the grid.
                    if (list[listCount] == m_CurrentEffectString && PlayItem == m_CurrentEffect)
                    {
                        playingRect.X = v.Left + tmp.X;
                        playingRect.Y = v.Top + tmp.Y;
                        playingRect.Width = sqrWidth;
                        playingRect.Height = -sqrHeight;
                    }

                    // Screen positions are measured from the control's top-left. Y uses the
                    // absolute value because the view's Y values are negative.
                    int screenX = (int)(tmp.X * ctrlSize.Width / v.Width);
                    int screenY = Math.Abs((int)(tmp.Y * ctrlSize.Height / v.Height));
                    visualEffectsMenu.Add(new VisualEffectsMenuItem(list[listCount], screenX, screenY, hSize, vSize));

                    listCount++;
                    tmp.X += sqrWidth;
                } while (tmp.X < maxWidth && listCount < listTotal);
                tmp.Y -= sqrHeight;
            }

            //this just draws the grid
            GL.Begin(PrimitiveType.Lines);
            GL.Color3(Color.Gray);
            // Horizontal lines start one cell below the top edge and vertical lines one cell right
            // of the left edge, so the outer border is not drawn.
            tmp.Y = v.Top - sqrHeight;
            while (tmp.Y >= v.Bottom)
            {
                GL.Vertex2(v.Left, tmp.Y);
                GL.Vertex2(v.Right, tmp.Y);
                tmp.Y -= sqrHeight;
            }
            tmp.X = v.Left + sqrWidth;
            while (tmp.X < v.Right)
            {
                GL.Vertex2(tmp.X, v.Bottom);
                GL.Vertex2(tmp.X, v.Top);
                tmp.X += sqrWidth;
            }
            GL.End();

            // A positive width means the current effect appeared in the grid; stippling is turned
            // off afterwards so later lines draw solid.
            if (playingRect.Width > 0)
            {
                GL.Color3(Color.Yellow);
                GL.LineWidth(3);
                GL.LineStipple(1, (short)0x0F0F);
                GL.Enable(EnableCap.LineStipple);
                GL.Begin(PrimitiveType.LineLoop);
                GL.Vertex2(playingRect.Left, playingRect.Top);
                GL.Vertex2(playingRect.Right, playingRect.Top);
                GL.Vertex2(playingRect.Right, playingRect.Bottom);
                GL.Vertex2(playingRect.Left, playingRect.Bottom);
                GL.End();
                GL.Disable(EnableCap.LineStipple);
            }
        }

        /// <summary>
        /// Returns the effect of the first menu item under the mouse, or an empty string if none;
        /// the items come from the last PaintEffectsSelection.
        /// </summary>
        internal string FindThumbnail(MouseEventArgs e)
        {
            string retVal = String.Empty;
            foreach (VisualEffectsMenuItem item in visualEffectsMenu)
            {
                if (item.Contains(e.X, e.Y))
                {
                    retVal = item.Effect;
                    break;
                }
            }
            return retVal;
        }

        internal void PlayEffect(string effect)
        {
            // Loads the effect at position 0 and makes it the play item so the right window paints
            // it.
            UpdateCurrentEffect(effect, 0);
            PlayItem = m_CurrentEffect;
        }

        public Color PlaybackMarkerColor { get; set; }
        /// <summary>
        /// Reversible lines are XOR-drawn, so drawing the previous line again erases it before the
        /// new one is drawn. A start X above int.MinValue is treated as a mark currently on screen.
        /// </summary>
        void DrawTimingMark()
        {
            if (lastTimingMarkStart.X > int.MinValue)
            {
                ControlPaint.DrawReversibleLine(lastTimingMarkStart, lastTimingMarkEnd, PlaybackMarkerColor);
            }

            if (PlayState != PlayStateEnum.Stopped)
            {
                // Tick times TimerCSec gives centiseconds, which the timeline turns into a pixel
                // column. A column outside the timeline means no mark is drawn this time.
                int markPosition = timelineControl.Centisecond2Pixel(m_CurrentTick * EffectBaseClass.TimerCSec);
                if (markPosition < 0 || markPosition >= timelineControl.Width)
                {
                    lastTimingMarkStart = InvalidTimingMark;
                    glControlGrid.Invalidate();
                    return;
                }

                // The mark runs from the timeline's top through the full height of the grid below
                // it. It is drawn in screen coordinates because DrawReversibleLine takes screen
                // points.
                int height = timelineControl.Height + glControlGrid.ClientSize.Height;
                lastTimingMarkStart = timelineControl.PointToScreen(new Point(markPosition, 0));
                lastTimingMarkEnd = timelineControl.PointToScreen(new Point(markPosition, height));
                ControlPaint.DrawReversibleLine(lastTimingMarkStart, lastTimingMarkEnd, PlaybackMarkerColor);
            }
            else
            {
                lastTimingMarkStart = InvalidTimingMark;
                glControlGrid.Invalidate();
            }
        }

        /// <summary>
        /// Sets m_CurrentTick and m_EndTick for the range, syncs the sequence and music player to
        /// the start tick, and then starts playback.
        /// </summary>
        private void PlayPreview(PlaybackRange range)
        {
            int first;
            int last;

            timelineControl.VisibleTickRange(out first, out last);

            switch (range)
            {
                // ToHere plays from the start to the last visible tick. ToEnd plays from the first
                // visible tick to the end. Visible plays only the visible span. Any other range,
                // such as Full, plays the whole sequence.
                case PlaybackRange.ToHere:
                    m_CurrentTick = 0;
                    m_EndTick = last;
                    break;
                case PlaybackRange.ToEnd:
                    m_CurrentTick = first;
                    m_EndTick = m_seq.TotalTicks;
                    break;
                case PlaybackRange.Visible:
                    m_CurrentTick = first;
                    m_EndTick = last;
                    break;
                default:
                    m_CurrentTick = 0;
                    m_EndTick = m_seq.TotalTicks;
                    break;
            }

            // Sequence tick state is reset to the start tick so effects are evaluated from there
            // rather than from where the last run stopped.
            m_seq.ResetTicks(m_CurrentTick);

            if (m_PlaybackDialog.MainWindow.PlaybackLocation == PlaybackLocationEnum.SeparateWindow)
            {
                m_PlaybackDialog.Show();
            }

            if (m_seq.Preview != null)
            {
                m_PlaybackDialog.SetBackground(m_seq.Preview.BackgroundFile);
            }
            m_PlaybackDialog.BackgroundBrightness = m_seq.PlaybackBrightness;
            if (m_seq.HasMusicFile)
            {
                m_PlaybackDialog.PlaybackFile = m_seq.MusicFilename;
                // The player is sought to the start tick in seconds, the inverse of Seconds2Tick.
                // Example: tick 40 at 50 ms gives 2.0 s.
                m_PlaybackDialog.PlayerTime = (double)m_CurrentTick
                                        * EffectBaseClass.TimerMilliseconds
                                        / 1000d;
            }
            // Switching to Playing last lets the setter resume a paused player only after file and
            // position are set.
            PlayState = PlayStateEnum.Playing;
            glControlGrid.Invalidate();
        }

        /// <summary>
        /// Plays the prop selected in the list box. Nothing happens when no item is selected or the
        /// item is not a SeqEventCollectionPE.
        /// </summary>
        private void PlayProp(PlaybackRange range)
        {
            if (ListBoxProps.SelectedIndex < 0)
            {
                return;
            }

            SeqEventCollectionPE eventColl = ListBoxProps.Items[ListBoxProps.SelectedIndex] as SeqEventCollectionPE;
            if (eventColl == null)
            {
                return;
            }

            PlayItem = eventColl.SeqProp;

            PlayPreview(range);
        }

        void SelectEffect()
        {
            // Any running playback is stopped before the selection changes what the play item is.
            StopPlayback();
            if (!SelectionIsValid() || ListBoxProps.SelectedIndex < 0)
            {
                return;
            }

            int startRow, startCol, endRow, endCol;
            // The out arguments come back in column-then-row order, not the declaration order
            // above.
            OrderSelectionParms(out startCol, out endCol, out startRow, out endRow);
            string effect;
            int eventStart, eventEnd;

            SeqEventCollectionPE trackColl = ListBoxProps.Items[ListBoxProps.SelectedIndex] as SeqEventCollectionPE;
            if (trackColl == null)
            {
                return;
            }

            // Event times are centiseconds, and the effect length is passed in ticks using integer
            // division. Example: 0 to 250 with TimerCSec 5 gives 50. With no effect in the
            // selected columns, the current effect is cleared.
            if (trackColl.GetEffectBoundary(startCol, endCol, out effect, out eventStart, out eventEnd))
            {
                SetCurrentEffect(trackColl.PropOrGroup, effect, ((eventEnd - eventStart) / EffectBaseClass.TimerCSec));
                PlayItem = m_CurrentEffect;
                m_selectStartTime = eventStart;
                m_selectEndTime = eventEnd;
                glControlGrid.Invalidate();
            }
            else
            {
                SetCurrentEffect(trackColl.PropOrGroup, null, 0);
            }
        }

        private void glControlGrid_DoubleClick(object sender, EventArgs e)
        {
            // Double-click only acts in select mode.
            if (!toolStripRadioButtonSelect.Checked)
            {
                return;
            }
            SelectEffect();
            FindThenModifyEffects();
        }

        private void playVisibleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlayProp(PlaybackRange.Visible);
        }

        private void playFullToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlayProp(PlaybackRange.Full);
        }

        private void playToHereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlayProp(PlaybackRange.ToHere);
        }

        private void playToEndToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlayProp(PlaybackRange.ToEnd);
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StopPlayback();
        }

        private void modifyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FindThenModifyEffects();
        }
        internal void StopPlayback()
        {
            PlayState = PlayStateEnum.Stopped;
        }
        /// <summary>
        /// Adds one xLights effect cell to the prop's first event track, at full intensity from
        /// start to end. Times arrive in seconds and are stored as centiseconds, so 1.25 becomes
        /// 125. Empty strings, props with no tracks, cells with fewer than 24 comma-separated
        /// fields and effects that load as none are skipped.
        /// </summary>
        private void ConvertXlights3Effect(SequencePropPE seqprop, string xlightsEffectString, double startTime, double endTime)
        {
            if (String.IsNullOrEmpty(xlightsEffectString) || seqprop.EventTrackCount == 0)
            {
                return;
            }

            string[] parms = xlightsEffectString.Split(',');

            if (parms.Length < 24)
            {
                return;
            }

            rgbEffectsMixClass xlightsEffect = new rgbEffectsMixClass(null);
            xlightsEffect.LoadXlights3Parms(parms);
            if (xlightsEffect.IsNone())
            {
                return;
            }

            string pixeleditorEffectStr = xlightsEffect.Parms2String();
            int startCentisecond = Convert.ToInt32(startTime * 100);
            int endCentisecond = Convert.ToInt32(endTime * 100);
            SeqEventCollectionPE trackColl = seqprop.GetEventTrackPE(0);
            trackColl.Add(startCentisecond, endCentisecond, SequenceClass.MaxIntensity, SequenceClass.MaxIntensity, pixeleditorEffectStr);
        }

        public void ImportXlightsFile()
        {
            FormXlightsImport xlightsdlg = new FormXlightsImport();
            xlightsdlg.Preview = m_seq.Preview;
            xlightsdlg.StartPosition = FormStartPosition.CenterParent;

            if (xlightsdlg.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // Mapping keys are xLights column indexes and values are prop names.
            Dictionary<int, string> origMapping = xlightsdlg.GetMapping();
            if (origMapping.Keys.Count == 0)
            {
                MessageBox.Show("No props were mapped, so nothing was imported.", "Warning", MessageBoxButtons.OK);
                return;
            }

            Dictionary<string, SequencePropPE> namePropMapping = new Dictionary<string, SequencePropPE>();
            // Only SequencePropPE props can be targets. Names must be unique here, since
            // Dictionary.Add throws on a repeated key.
            foreach (SequencePropPE prop in m_seq.SeqPropList.Where(sp => sp is SequencePropPE))
            {
                namePropMapping.Add(prop.PropName, prop);
            }

            Dictionary<int, SequencePropPE> theMapping = new Dictionary<int, SequencePropPE>();
            foreach (var pair in origMapping)
            {
                // Indexing throws when a mapped name is not among those props.
                theMapping.Add(pair.Key, namePropMapping[pair.Value]);
            }

            XDocument xmldoc = xlightsdlg.xLightsXML;

            // Rows are read as tr elements under the root; the first one is skipped by the loop
            // below. The first td of each row holds its time in seconds, read with invariant
            // culture.
            IEnumerable<XElement> trackRecords = xmldoc.Root.Elements("tr");
            foreach (int col in theMapping.Keys)
            {
                string currentEffect = String.Empty;
                double startTime = 0;
                SequencePropPE theProp = theMapping[col];

                // Each non-empty cell ends the previous effect at this row's time and starts a new
                // one there. Example: A at 0.5 and B at 2.0 add A for 0.5–2.0, then B from 2.0 to
                // the end. The first call passes an empty string and adds nothing.
                for (int i = 1; i < trackRecords.Count(); ++i)
                {
                    XElement trackRecord = trackRecords.ElementAt(i);
                    double endTime = Convert.ToDouble(trackRecord.Element("td").Value, System.Globalization.CultureInfo.InvariantCulture);
                    string newEffect = trackRecord.Elements("td").ElementAt(col).Value.Trim();

                    if (String.IsNullOrEmpty(newEffect))
                    {
                        continue;
                    }

                    //Add Effect
                    ConvertXlights3Effect(theProp, currentEffect, startTime, endTime);

                    currentEffect = newEffect;
                    startTime = endTime;
                }

                //last effect
                ConvertXlights3Effect(theProp, currentEffect, startTime, theProp.Sequence.TotalCentiseconds / 100d);
            }

            MessageBox.Show("Import completed successfully.", "xLights Import");
        }
        #region Timing marks
        /// <summary>
        /// Adds or deletes a mark at the time under mousePos on the selected timing grid. This
        /// needs a selected grid and a loaded sequence, and any refusal from the sequence is
        /// reported in a warning box.
        /// </summary>
        private void toolStripMenuItemTimingMarkAdd_Click(object sender, EventArgs e)
        {
            int gridIndex = toolStripComboBoxTimingGrid.SelectedIndex;
            if ((gridIndex < 0) || (m_seq == null) || (!m_seq.IsLoaded))
            {
                return;
            }

            int centisecond = timelineControl.Pixel2Centisecond(mousePos.X);
            if (!m_seq.CanInsertTiming(gridIndex))
            {
                MessageBox.Show(this, "Cannot add marks to this timing grid", "Timing Mark Error",
                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!m_seq.AddTimingMark(gridIndex, centisecond))
            {
                MessageBox.Show(this, "Did not add new mark because it would be too close to another one", "Timing Mark Error",
                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                glControlGrid.Invalidate();
            }
        }

        private void toolStripMenuItemTimingMarkDelete_Click(object sender, EventArgs e)
        {
            int gridIndex = toolStripComboBoxTimingGrid.SelectedIndex;
            if ((gridIndex < 0) || (m_seq == null) || (!m_seq.IsLoaded))
            {
                return;
            }

            int centisecond = timelineControl.Pixel2Centisecond(mousePos.X);
            if (!m_seq.CanDeleteTiming(gridIndex))
            {
                MessageBox.Show(this, "Cannot delete marks from this timing grid", "Timing Mark Error",
                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (!m_seq.DeleteTimingMark(gridIndex, centisecond))
            {
                MessageBox.Show(this, "No marks to delete", "Timing Mark Error",
                                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                glControlGrid.Invalidate();
            }
        }

        /// <summary>
        /// Menu items are refreshed from the current flags each time the menu opens, and add and
        /// delete are disabled while marks are locked.
        /// </summary>
        private void timingMarkToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            bool notLocked = !TimingMarksLocked;
            addToolStripMenuItem.Enabled = notLocked;
            deleteToolStripMenuItem.Enabled = notLocked;
            lockTimingsToolStripMenuItem.Checked = TimingMarksLocked;
            dragEventsWithTimingsToolStripMenuItem.Checked = DragEventsWithTimings;
        }

        private void lockTimingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool newVal = !lockTimingsToolStripMenuItem.Checked;
            lockTimingsToolStripMenuItem.Checked = newVal;
            TimingMarksLocked = newVal;
        }

        private void dragEventsWithTimingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool newVal = !dragEventsWithTimingsToolStripMenuItem.Checked;
            dragEventsWithTimingsToolStripMenuItem.Checked = newVal;
            DragEventsWithTimings = newVal;
        }
        #endregion

        #region Prop Views
        /// <summary>
        /// Saves the props currently shown in the grid as a new named view and selects it in the
        /// combo box.
        /// </summary>
        public void AddPropView()
        {
            string viewName;
            string errorMsg = string.Empty;

            //Must have at least a prop in the view
            if (PropCount() == 0)
            {
                MessageBox.Show("Prop views must have at least one prop", "Error");
                return;
            }

            DialogResult result;
            do
            {
                // The prompt repeats with an error prefix until the name is non-empty and not
                // already used, including the default view name. Cancelling ends it with nothing
                // saved.
                result = InputBox.ShowDialog("Prop View", errorMsg + "Enter name for new prop view:", out viewName);
                if (String.IsNullOrEmpty(viewName))
                {
                    errorMsg = "Invalid entry. ";
                }
                else if ((m_seq.PropViews.HasName(viewName))
                        || viewName == DefaultPropViewName)
                {
                    errorMsg = "That name is already in use. ";
                }
                else
                {
                    errorMsg = String.Empty;
                }
            } while (result == DialogResult.OK && !String.IsNullOrEmpty(errorMsg));

            if (result != DialogResult.OK)
            {
                return;
            }

            m_seq.PropViews.SetView(viewName, DisplayedPropIds());

            int newindex = toolStripComboBoxPropView.Items.Add(viewName);
            toolStripComboBoxPropView.SelectedIndex = newindex;
        }

        public void UpdatePropView()
        {
            //Must have at least a prop in the view
            if (PropCount() == 0)
            {
                MessageBox.Show("Prop views must have at least one prop", "Error");
                return;
            }

            if (toolStripComboBoxPropView.SelectedIndex < 0)
            {
                MessageBox.Show("No prop view selected", "Error");
                return;
            }

            string viewName = toolStripComboBoxPropView.SelectedItem.ToString();
            if (viewName == DefaultPropViewName)
            {
                MessageBox.Show("Cannot update the default prop view", "Error");
                return;
            }

            m_seq.PropViews.SetView(viewName, DisplayedPropIds());
        }

        /// <summary>
        /// Index 0 is selected before the name is removed, so the combo box never keeps a removed
        /// entry selected.
        /// </summary>
        public void DeletePropView()
        {
            if (toolStripComboBoxPropView.SelectedIndex < 0)
            {
                MessageBox.Show("No prop view selected", "Error");
                return;
            }

            string viewName = toolStripComboBoxPropView.SelectedItem.ToString();
            if (viewName == DefaultPropViewName)
            {
                MessageBox.Show("Cannot delete the default prop view", "Error");
                return;
            }

            m_seq.PropViews.DeleteView(viewName);
            toolStripComboBoxPropView.SelectedIndex = 0;  // the Default view shows every prop
            toolStripComboBoxPropView.Items.Remove(viewName);
        }

        /// <summary>
        /// Props are keyed by PropId, or by a backtick plus the name when the id is empty. The
        /// combo box handler builds keys the same way so stored views match.
        /// </summary>
        List<string> DisplayedPropIds()
        {
            return m_seq.SeqPropList.Where(seqprop => seqprop.ShowInGrid).Select((seqprop => String.IsNullOrEmpty(seqprop.PropId) ? "`" + seqprop.PropName : seqprop.PropId)).ToList();
        }

        private void comboBoxPropViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection first keeps it from pointing at rows the new view hides.
            ClearSelection();
            string viewName = toolStripComboBoxPropView.SelectedItem.ToString();

            if (viewName == DefaultPropViewName)
            {
                //selecting Default automatically displays all props, no need to do anything
                return;
            }

            string propId;
            foreach (SequencePropBase seqprop in m_seq.SeqPropList)
            {
                propId = String.IsNullOrEmpty(seqprop.PropId) ? "`" + seqprop.PropName : seqprop.PropId;
                // Each prop's grid visibility is set from membership in the chosen view, and then
                // the grid rows are rebuilt.
                seqprop.ShowInGrid = m_seq.PropViews.HasPropId(viewName, propId);
            }

            LoadGridProps();
        }
        #endregion

        /// <summary>
        /// Migrates the props the user checks from Sequence Editor channel data, then recalculates
        /// intensity data and reports the count or the wait form's error.
        /// </summary>
        public void ImportFromSequenceEditor()
        {
            StopPlayback();
            List<SequencePropPE> seqPropsWithChannels;
            using (FormSEChannelMigration dialog = new FormSEChannelMigration())
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.SetSequence(m_seq);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                seqPropsWithChannels = dialog.GetCheckedSeqProps();
            }

            string errorString;
            DialogResult dialogResult;
            using (FormCalcIntensityWait frm = new FormCalcIntensityWait())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.MigrationList = seqPropsWithChannels;
                dialogResult = frm.ShowDialog(this);
                errorString = frm.LastErrorMessage;
            }

            // Intensity data is recalculated and the grid repainted even when the migration
            // reports an error.
            CalcIntensityData.BackgroundCalc(m_seq);
            glControlGrid.Invalidate();

            string title = "Migrate From Sequence Editor";
            if (dialogResult == DialogResult.OK)
            {
                int count = seqPropsWithChannels.Count;
                MessageBox.Show(count + " prop" + (count == 1 ? "" : "s") + " migrated successfully", title);
            }
            else
            {
                MessageBox.Show(errorString, title);
            }
        }

        /// <summary>
        /// Removes Sequence Editor channel data for the checked props after saving a backup of the
        /// sequence.
        /// </summary>
        public void RemoveChannelsFromSequenceEditor()
        {
            StopPlayback();
            List<SequencePropPE> seqPropsWithChannels;
            using (FormSEChannelDelete dialog = new FormSEChannelDelete())
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.SetSequence(m_seq);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                seqPropsWithChannels = dialog.GetCheckedSeqProps();
            }

            string backupLocation = String.Empty;
            string backupErrorMessage = String.Empty;
            try
            {
                backupLocation = m_seq.SaveSEBackup();
            }
            catch (Exception ex)
            {
                backupErrorMessage = ex.ToString();
            }
            // If the backup fails, the user sees the location and the error and can cancel;
            // choosing OK goes ahead without a backup.
            if (String.IsNullOrEmpty(backupErrorMessage))
            {
                MessageBox.Show(this, "Original sequence saved to:\n\n" + backupLocation, "Sequence Editor Channel Data Removal");
            }
            else if (MessageBox.Show(this, "An error occurred while saving a backup copy to:\n\n" + backupLocation + "\n\n" + backupErrorMessage, "Sequence Editor Channel Data Removal",
                                 MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return;
            }

            DialogResult dialogResult;
            string errorString;
            using (FormCalcIntensityWait frm = new FormCalcIntensityWait())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.RemovalList = seqPropsWithChannels;
                dialogResult = frm.ShowDialog(this);
                errorString = frm.LastErrorMessage;
            }

            CalcIntensityData.BackgroundCalc(m_seq);
            glControlGrid.Invalidate();

            string title = "Remove Channel Data From Sequence Editor";
            if (dialogResult == DialogResult.OK)
            {
                int count = seqPropsWithChannels.Count;
                MessageBox.Show("Data for " + count + " prop" + (count == 1 ? "" : "s") + " removed successfully", title);
            }
            else
            {
                MessageBox.Show(errorString, title);
            }
        }

        /// <summary>
        /// components is disposed only on an explicit dispose. The timeline, sequence and list box
        /// are released on either path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (timelineControl != null)
            {
                timelineControl.Dispose();
            }

            if (m_seq != null)
            {
                // Calculations are cancelled before the sequence is disposed.
                m_seq.CancelCalculations();
                m_seq.Dispose();
            }

            m_seq = null;

            if (ListBoxProps != null)
            {
                // Clearing the data source first lets Items.Clear run, since a bound list box does
                // not allow direct item changes.
                ListBoxProps.DataSource = null;
                ListBoxProps.Items.Clear();
            }
            ListBoxProps = null;
            m_EffectDialog = null;
            base.Dispose(disposing);
        }
    }
}

/*
 * Manages one sequence by pairing a LOR sequence file, loaded into an SESequenceClass, with a
 * pixel-editor XML file (.lpe) that holds settings, the assigned preview and per-prop data. Load
 * reads the LOR file, resolves the music path, adds one SequencePropLOR per meta channel and then
 * parses the XML. In that XML, assigning the preview rebuilds SeqPropList from the preview's props
 * and groups, and saved prop data is then matched to it by id or name. Timing-mark edits go
 * through the inherited undo stack and set UnsavedSEChanges, which also sets UnsavedChanges.
 * SavePEFile writes the XML, rewrites the LOR file only when UnsavedSEChanges is set, and clears
 * both flags. WriteIntensityFile flattens the per-tick composite intensities of pixel-editor props
 * into a binary .pe.lid file ordered by physical channel.
 */
using LORCOMMONUTILSLib;
using FenbeVio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;

namespace ZenteTro
{
    /// <summary>
    /// Derives from UndoRedoManager, whose Push, StartTransaction and stack-status hooks carry the
    /// undo history for timing edits. Dispose releases the LOR sequence, every sequence prop and
    /// the cancellation source.
    /// </summary>
    public class SequenceClass : UndoRedoManager, IDisposable
    {
        /// <summary>
        /// The constructor puts this extension on the LOR filename to locate the pixel-editor XML
        /// file.
        /// </summary>
        public const string PEFileExt = ".lpe";
        /// <summary>
        /// Written as the version attribute of the root XML element. ReadPEFile stores whatever
        /// version it reads in m_FileVersion.
        /// </summary>
        public const string PEFileVer = "1";
        public const string PEEffectType = "pixelEffect"; //The name of the LOR "Effect Type" for pixelEffects
        /// <summary>
        /// The first int that WriteIntensityFile writes to the .pe.lid file.
        /// </summary>
        public const int BlobFileVersion = 1;

        /// <summary>
        /// Holds two kinds of entry. Load adds a SequencePropLOR for each meta channel.
        /// UpdatePropLists adds one entry per preview prop or group: SequencePropPE for
        /// pixel-editor items and SequencePropLOR for traditional ones.
        /// </summary>
        public readonly BindingList<SequencePropBase> SeqPropList = new BindingList<SequencePropBase>();
        /// <summary>
        /// Null until Load creates it and again after Dispose, so pass-through members such as
        /// TrackCount and HasMusicFile need Load to have run first.
        /// </summary>
        protected SESequenceClass LORSeq;
        private string m_FileVersion;
        private string m_MusicFilename;
        private bool m_UnsavedSEChanges;
        /// <summary>
        /// Kept when the XML has no Brightness attribute.
        /// </summary>
        private int m_PlaybackBrightness = 20;
        /// <summary>
        /// -1 means no height has been assigned yet; see WaveformHeightUnassigned.
        /// </summary>
        private int m_WaveformHeight = -1;

        #region CancellationToken
        
        /// <summary>
        /// There is one source for the life of the object. A CancellationTokenSource cannot be
        /// reset, so once CancelCalculations runs, every token handed out stays cancelled.
        /// </summary>
        private readonly CancellationTokenSource tokenSource = new CancellationTokenSource();

        public SequenceClass(string LORSeqFilename)
        {
            LORFilename = LORSeqFilename;
            // For example, "song.abc" gives PEXmlFilename "song.lpe". Nothing is read from disk
            // until Load.
            PEXmlFilename = Path.ChangeExtension(LORFilename, PEFileExt);
            IsLoaded = false;
        }
        #endregion

        #region Public Properties
        public bool IsLoaded { get; private set; }

        public string LORFilename { get; private set; }

        public string ShortFilename
        {
            get
            {
                // Returns an empty string rather than null when no LOR filename is set.
                if ( !string.IsNullOrEmpty(LORFilename) ) return Path.GetFileName(LORFilename);
                return string.Empty;
            }
        }

        public string PEXmlFilename { get; private set; }

        internal string PEBinaryFilename
        {
            get
            {
                // Appends "bin" to the whole XML name, so "song.lpe" becomes "song.lpebin".
                return PEXmlFilename + "bin";
            }
        }

        public string BlobFilename
        {
            get
            {
                // Appended to the full LOR filename, extension included: "song.abc" gives
                // "song.abc.pe.lid".
                return LORFilename + ".pe.lid";
            }
        }

        public string PEBackupFilename
        {
            get
            {
                // For "song.lpe" this is "song.lpe.bak". SavePEFile moves the previous XML file to
                // this name before writing a new one.
                return PEXmlFilename + ".bak";
            }
        }

        public string MusicFilename
        {
            get
            {
                // The resolved path set by Load, which can differ from the name stored in the
                // sequence. It is null when there is no music file or before Load.
                return m_MusicFilename;
            }
        }

        public bool HasMusicFile
        {
            get
            {
                return LORSeq.HasMusicFile;
            }
        }

        public int TrackCount
        {
            get
            {
                return LORSeq.TrackCount;
            }
        }

        public int TimingGridCount
        {
            get
            {
                return LORSeq.TimingGridCount;
            }
        }

        public int PlaybackBrightness
        {
            get { return m_PlaybackBrightness; }
            set
            {
                // Like the other saved settings, this returns early on an unchanged value, so
                // reassigning the same value does not flag unsaved changes.
                if ( m_PlaybackBrightness == value ) return;
                m_PlaybackBrightness = value;
                UnsavedChanges = true;
            }
        }

        public int WaveformHeight
        {
            get { return m_WaveformHeight; }
            set
            {
                if ( m_WaveformHeight == value ) return;
                // The first assignment, while the height is still -1, does not flag unsaved
                // changes. Going from -1 to 150 leaves UnsavedChanges alone; going from 150 to 200
                // sets it.
                if ( m_WaveformHeight >= 0 ) UnsavedChanges = true;
                m_WaveformHeight = value;
            }
        }

        public bool WaveformHeightUnassigned { get { return ( m_WaveformHeight < 0 ); } }

        /// <summary>
        /// Gives direct access to a timing grid. The methods below pass TotalCentiseconds to the
        /// grid calls, which take the sequence length as an argument.
        /// </summary>
        public SESequenceClass.TimingGrid TimingGrid(int idx) => LORSeq.GetTimingGrid(idx);

        private bool m_TimingMarksLocked = true;
        public bool TimingMarksLocked
        {
            get
            {
                return m_TimingMarksLocked;
            }
            set
            {
                if ( m_TimingMarksLocked == value ) return;
                m_TimingMarksLocked = value;
                UnsavedChanges = true;
            }
        }

        private bool m_DragEventsWithTimings = true;
        public bool DragEventsWithTimings
        {
            get
            {
                return m_DragEventsWithTimings;
            }
            set
            {
                if ( m_DragEventsWithTimings == value ) return;
                m_DragEventsWithTimings = value;
                UnsavedChanges = true;
            }
        }

        public bool UnsavedSEChanges
        {
            get
            {
                return m_UnsavedSEChanges;
            }
            set
            {
                if ( m_UnsavedSEChanges == value ) return;
                m_UnsavedSEChanges = value;
                // Only a true value propagates. Clearing this flag leaves UnsavedChanges as it
                // was, which is why SavePEFile clears both.
                if ( m_UnsavedSEChanges ) UnsavedChanges = true;
            }
        }

        public static int MaxIntensity
        {
            // Upper bound of the intensity scale.
            get { return 100; }
        }

        private PreviewClass m_preview;
        public PreviewClass Preview
        {
            get { return m_preview; }
            private set
            {
                // Unsubscribes from the old preview first, so its later prop changes no longer
                // rebuild this sequence's lists.
                if ( m_preview != null )
                    m_preview.PropsChanged -= PreviewPropsChanged;

                m_preview = value;

                // The rebuild is skipped until Load has created LORSeq. ReadPEFile assigns the
                // preview after that point, so the lists are built during loading.
                if (m_preview != null && LORSeq != null)
                    UpdatePropLists();

                // From here on, prop changes in the preview rebuild the lists and mark the
                // sequence unsaved through PreviewPropsChanged.
                if ( m_preview != null )
                    m_preview.PropsChanged += PreviewPropsChanged;
            }
        }

        public void CancelCalculations()
        {
            // Cancels the shared token. This cannot be undone for this instance.
            tokenSource.Cancel();
        }

        public CancellationToken CancellationToken { get { return tokenSource.Token; } }

        private IntensityDataStateEnum m_IntensityDataState;
        public IntensityDataStateEnum IntensityDataState
        {
            get { return m_IntensityDataState; }
            set
            {
                // IntensityDataStateChanged is raised only on an actual change of state.
                if (m_IntensityDataState == value)
                    return;
                m_IntensityDataState = value;
                OnIntensityDataStateChanged(EventArgs.Empty);
            }
        }

        public event EventHandler IntensityDataStateChanged;
        protected virtual void OnIntensityDataStateChanged(EventArgs e)
        {
            if (IntensityDataStateChanged != null)
                IntensityDataStateChanged(this, e);
        }

        private void PreviewPropsChanged(object sender, EventArgs e)
        {
            // The rebuild raises PropListUpdated before this line raises UnsavedStatusChanged, so
            // handlers of the second event already see the new list.
            UpdatePropLists();
            UnsavedChanges = true;
        }

        public bool HasPreview { get { return ( Preview != null ); } }

        public string PreviewName { get { return ( HasPreview ) ? Preview.Name : null; } }

        public string PreviewId { get { return (HasPreview) ? Preview.id : null; } }

        public PropViewCollection PropViews
        {
            get
            {
                // Null when no preview is assigned.
                return ( HasPreview ) ? Preview.propViews : null;
            }
        }

        /// <summary>
        /// Taken from track 0 during Load. Every timing call below passes it as the end limit.
        /// </summary>
        public int TotalCentiseconds { get; private set; }

        /// <summary>
        /// Load computes this from TotalCentiseconds, rounding up.
        /// </summary>
        public int TotalTicks { get; private set; }

        public int TimingCount(int timelineIdx) => LORSeq.GetTimingGrid(timelineIdx).TimingCount(TotalCentiseconds);

        public void FindTimingIndex(int timelineIdx, int csec, out int index, out bool onMark)
        {
            //index will be ( 1 past the last timing index ) if csec is past the end
            index = ( csec < TotalCentiseconds ) ? FindTimingIndex(timelineIdx, csec) : TimingCount(timelineIdx);
            // When csec is at or past the end, the index is one past the last mark and the point
            // always counts as on a mark, because StartCentisecond returns TotalCentiseconds
            // there. Example with TotalCentiseconds 3000: csec 3000 gives index TimingCount and
            // onMark true. csec 1250 gives the grid's index and onMark only if that mark starts
            // exactly at 1250.
            onMark = ( csec >= TotalCentiseconds || StartCentisecond(timelineIdx, index) == csec );
        }

        public int FindTimingIndex(int timelineIdx, int csec)
        {
            // Delegates to the grid. The out-parameter overload above checks for the end first and
            // only calls this when csec is before TotalCentiseconds.
            return LORSeq.GetTimingGrid(timelineIdx).FindTimingIndex(csec, TotalCentiseconds);
        }

        public int SnapCentisecond(int timelineIdx, int csec)
        {
            // Snaps to whichever mark is closest, which may be after csec, and returns that mark's
            // start time.
            int index = LORSeq.GetTimingGrid(timelineIdx).FindClosestTimingIndex(csec, TotalCentiseconds);
            return StartCentisecond(timelineIdx, index);
        }

        /// <summary>
        /// Indexes at or past TimingCount return TotalCentiseconds, so the sequence end acts as a
        /// virtual final mark and the last interval has an end.
        /// </summary>
        public int StartCentisecond(int timelineIdx, int idx) => ( idx < TimingCount(timelineIdx) ) ? LORSeq.GetTimingGrid(timelineIdx).StartCentisecond(idx, TotalCentiseconds) : TotalCentiseconds;

        public int EndCentisecond(int timelineIdx, int idx) => LORSeq.GetTimingGrid(timelineIdx).EndCentisecond(idx, TotalCentiseconds);
        #endregion

        #region File Existence Functions
        public bool LORFileExists()
        {
            return File.Exists(LORFilename);
        }

        public bool PEFileExists()
        {
            return File.Exists(PEXmlFilename);
        }

        public bool PEBackupExists()
        {
            return File.Exists(PEBackupFilename);
        }

        public bool BlobExists()
        {
            return File.Exists(BlobFilename);
        }

        /// <summary>Returns the first SequencePropBase associated with this prop. Null if none.</summary>
        public SequencePropBase FindSeqpropByPropId(string propId)
        {
            // A linear scan of SeqPropList. UpdatePropLists calls it for each parent group of
            // every prop entry.
            return SeqPropList.Where(seqprop => seqprop.PropId == propId).FirstOrDefault();
        }
        #endregion

        #region Timing Functions
        /// <summary>
        /// Undo payload: which grid, which mark, and the centisecond to restore. AddTimingMark and
        /// DeleteTimingMark pass markIdx 0 because their undo actions find the mark by time.
        /// </summary>
        private struct TimingGridStruct
        {
            public readonly int timelineIdx;
            public readonly int markIdx;
            public readonly int markCSec;

            public TimingGridStruct(int timelineIdx, int markIdx, int markCSec)
            {
                this.timelineIdx = timelineIdx;
                this.markIdx = markIdx;
                this.markCSec = markCSec;
            }
        }

        /// <summary>Handles adding an undo operation to the stack then moving the timing mark.</summary>
        private void MoveTimingMarkWithUndo(int timelineIdx, int markIdx, int markNewCSec)
        {
            // Reads the mark's current start before moving it, so the pushed operation can move it
            // back. Undo and redo both run this method, and each run records the position it
            // leaves. It does not check TimingMarksLocked or DragEventsWithTimings.
            int markCSec = StartCentisecond(timelineIdx, markIdx);

            Push(new UndoRedoOperation<TimingGridStruct>(evt =>
            {
                MoveTimingMarkWithUndo(evt.timelineIdx, evt.markIdx, evt.markCSec);
            }), new TimingGridStruct(timelineIdx, markIdx, markCSec), "TimingMarkMove");

            TimingGrid(timelineIdx).DragTiming(markIdx, markNewCSec, TotalCentiseconds);
            UnsavedSEChanges = true;
        }

        public bool MoveTimingMark(int timelineIdx, int markIdx, int markNewCSec)
        {
            // Locked marks refuse the move: the method returns false and nothing changes.
            if ( TimingMarksLocked ) return false;
            // Read before the drag because both the undo entry and the event matching below need
            // the time before the move.
            int markOldCSec = StartCentisecond(timelineIdx, markIdx);

            // If the grid refuses the drag, nothing is pushed and no events move.
            if ( !TimingGrid(timelineIdx).DragTiming(markIdx, markNewCSec, TotalCentiseconds) ) return false;
            UnsavedSEChanges = true;

            // The undo entry and the event moves happen inside one transaction scope, which is
            // disposed at the end of the block.
            using ( StartTransaction("") )
            {
                UndoRedoOperation<TimingGridStruct> uro = new UndoRedoOperation<TimingGridStruct>(evt => { MoveTimingMarkWithUndo(evt.timelineIdx, evt.markIdx, evt.markCSec); });
                Push(uro, new TimingGridStruct(timelineIdx, markIdx, markOldCSec), "TimingMarkMove");

                if ( DragEventsWithTimings )
                {
                    //We need to drag events that line up with the timing mark as well
                    foreach ( SequencePropBase seqprop in SeqPropList )
                    {
                        // Only pixel-editor entries have their event tracks moved; SequencePropLOR
                        // entries are skipped.
                        SequencePropPE PEseqprop = seqprop as SequencePropPE;
                        if ( PEseqprop != null )
                        {
                            for ( int trackIdx = 0; trackIdx < PEseqprop.EventTrackCount; ++trackIdx )
                            {
                                PEseqprop.GetEventTrackPE(trackIdx).MoveEventsWithTimingMark(markOldCSec, markNewCSec);
                            }
                        }
                    }
                }
            }
            return true;
        }

        public bool CanInsertTiming(int timelineIdx) => TimingGrid(timelineIdx).CanInsertTiming;

        public bool AddTimingMark(int timelineIdx, int markNewCSec)
        {
            // Finds the nearest existing mark so that near-duplicates can be rejected.
            int markIdx = TimingGrid(timelineIdx).FindClosestTimingIndex(markNewCSec, TotalCentiseconds);
            int markStartCSec = StartCentisecond(timelineIdx, markIdx);
            // With a TimerCSec of 5, an existing mark at 100 rejects a new mark at 103 (gap 3) but
            // accepts one at 105 (gap 5).
            if ( Math.Abs(markNewCSec - markStartCSec) < EffectBaseClass.TimerCSec ) return false;//This means we're within one tick of another mark

            // Undo deletes the mark closest to markNewCSec, which is the mark this call adds.
            UndoRedoOperation<TimingGridStruct> uro = new UndoRedoOperation<TimingGridStruct>(evt => { DeleteTimingMark(evt.timelineIdx, evt.markCSec); });

            Push(uro, new TimingGridStruct(timelineIdx, 0, markNewCSec), "AddTimingMark");

            TimingGrid(timelineIdx).AddTiming(markNewCSec, 0, TotalCentiseconds);
            UnsavedSEChanges = true;
            return true;
        }

        public bool CanDeleteTiming(int timelineIdx) => TimingGrid(timelineIdx).CanDeleteTiming;

        public bool DeleteTimingMark(int timelineIdx, int csec)
        {
            // Picks the closest mark, so csec does not have to fall exactly on it.
            int idx = TimingGrid(timelineIdx).FindClosestTimingIndex(csec, TotalCentiseconds);
            // A negative index means the grid found no mark, so false is returned and nothing is
            // pushed.
            if ( idx >= 0 )
            {
                UndoRedoOperation<TimingGridStruct> uro = new UndoRedoOperation<TimingGridStruct>(evt => { AddTimingMark(evt.timelineIdx, evt.markCSec); });

                // Records the mark's start before deleting it. Undo re-adds the mark at that time
                // through AddTimingMark, which applies its own one-tick spacing check.
                Push(uro, new TimingGridStruct(timelineIdx, 0, StartCentisecond(timelineIdx, idx)), "DeleteTimingMark");
                TimingGrid(timelineIdx).DeleteTimingAtIndex(idx, TotalCentiseconds);
                UnsavedSEChanges = true;
                return true;
            }
            return false;
        }
        #endregion

        #region PropList Functions
        /// <summary>
        /// Syncs SeqPropList with the preview in three passes. It removes entries whose prop or
        /// group left the preview or changed sequence method, adds an entry for each preview item
        /// not yet covered, and rebuilds every entry's parent-group links. It raises
        /// PropListUpdated at the end. It runs from the Preview setter and on preview prop changes.
        /// </summary>
        private void UpdatePropLists()
        {
            List<IPropOrGroup> PreviewPropList = new List<IPropOrGroup>();
            
            // Props are listed before groups, so new prop entries are appended ahead of new group
            // entries.
            PreviewPropList.AddRange(Preview.props.ObjecList());
            PreviewPropList.AddRange(Preview.propGroups.ObjecList());

            List<SequencePropBase> removeList = new List<SequencePropBase>();
            foreach ( SequencePropBase sequenceProp in SeqPropList )
            {
                // Entries with a null PropOrGroup are never removed here.
                if ( sequenceProp.PropOrGroup != null )
                {
                    // Matches by object reference, not by id.
                    IPropOrGroup foundProp = PreviewPropList.Find(p => p == sequenceProp.PropOrGroup);
                    // Switching an item between pixel-editor and traditional drops its entry. The
                    // add pass below then builds a new entry of the other kind.
                    if ( foundProp == null || foundProp.SequenceMethod != sequenceProp.SequenceMethod )
                    {
                        removeList.Add(sequenceProp);
                    }
                }
            }
            // Removal happens in a second loop because the list cannot change while it is being
            // enumerated.
            foreach (SequencePropBase removeSeqProp in removeList)
            {
                SeqPropList.Remove(removeSeqProp);
            }

            {//Add new
                List<IPropOrGroup> FoundList = new List<IPropOrGroup>();
                foreach (SequencePropBase sequenceProp in SeqPropList)
                {
                    FoundList.Add(sequenceProp.PropOrGroup);
                }

                foreach ( IPropOrGroup prop in PreviewPropList )
                {
                    if ( !FoundList.Contains(prop) )
                    {
                        // Items with any other sequence method get no entry.
                        switch ( prop.SequenceMethod )
                        {
                            case PropSequenceMethod.PixelEditor:
                                SeqPropList.Add(new SequencePropPE(prop, this)); break;
                            case PropSequenceMethod.Traditional:
                                SeqPropList.Add(new SequencePropLOR(prop, this)); break;
                            default: break;
                        }
                    }
                }

                foreach ( SequencePropBase s in SeqPropList )
                {
                    // Each entry is locked while its ParentGroups list is cleared and refilled.
                    lock ( s )
                    {
                        s.ParentGroups.Clear();

                        PropClass seqpropProp = s.PropOrGroup as PropClass;
                        if ( seqpropProp != null )
                        {
                            foreach ( PropGroup pg in Preview.GetParentGroups(seqpropProp) )
                            {
                                // A group is linked only if it has an entry. This pass runs after
                                // the add pass, so groups added in this same call are found.
                                SequencePropBase seqgroup = FindSeqpropByPropId(pg.id);
                                if ( seqgroup != null )
                                {
                                    // Each link records the group's entry and this prop's channel
                                    // offset within that group.
                                    s.ParentGroups.Add( new SequencePropOffset( seqgroup , pg.ChannelOffset( seqpropProp ) ));
                                }
                            }
                        }
                    }
                }

                OnPropListUpdated(EventArgs.Empty);
            }
        }

        public event EventHandler PropListUpdated;
        protected virtual void OnPropListUpdated(EventArgs e)
        {
            if ( PropListUpdated != null ) PropListUpdated(this, e);
        }
        #endregion

        #region Unsaved Changes Functions
        protected bool m_UnsavedChanges = false;
        public bool UnsavedChanges
        {
            get
            {
                return m_UnsavedChanges;
            }
            set
            {
                // UnsavedStatusChanged is raised only when the value actually changes.
                if ( m_UnsavedChanges == value ) return;
                m_UnsavedChanges = value;
                OnUnsavedStatusChanged(EventArgs.Empty);
            }
        }

        public event EventHandler UnsavedStatusChanged;
        protected virtual void OnUnsavedStatusChanged(EventArgs e)
        {
            if ( UnsavedStatusChanged != null ) UnsavedStatusChanged(this, e);
        }

        protected override void FireUndoStackStatusChanged()
        {
            // Any change to the undo stack marks the sequence unsaved, including the pushes made
            // by timing edits.
            UnsavedChanges = true;
            base.FireUndoStackStatusChanged();
        }

        protected override void FireRedoStackStatusChanged()
        {
            // Any change to the redo stack also marks the sequence unsaved.
            UnsavedChanges = true;
            base.FireRedoStackStatusChanged();
        }
        #endregion

        #region Preview Related Functions
        public void SetPreview(string newPreviewName)
        {
            // Looks the preview up by display name in the shared list. An unknown name throws and
            // leaves the current preview in place.
            PreviewClass newPreview = SharedObjects.previews.FindByName(newPreviewName);
            if ( newPreview == null ) throw new Exception("ChangePreview: no ID for preview '" + newPreviewName + "'");
            this.Preview = newPreview;
            UnsavedChanges = true;
        }
        #endregion

        #region Channel Utility Functions
        public SESequenceClass.Channel FindSEChannel(string channelString) => LORSeq.FindPhysicalChannel(channelString);

        public SESequenceClass.Channel FindSEChannel(ChannelStruct ch) => LORSeq.FindPhysicalChannel(Channel2String(ch));

        public static string Channel2String(int devtype, int netnum, int unitnum, int circuit)
        {
            // Packs a channel into fixed-width digits: one for device type, then three each for
            // net, unit and circuit. Example: devtype 1, net 2, unit 15, circuit 7 gives
            // "1002015007". The width stays fixed only for a single-digit device type and values
            // under 1000.
            return devtype.ToString() + netnum.ToString("000") + unitnum.ToString("000") + circuit.ToString("000");
        }
        public static string Channel2String(ChannelStruct ch)
        {
            return Channel2String((int)ch.devtype, ch.netnum, ch.unitnum, ch.circuit);
        }

        public static string ChannelString2UserString(string channelString)
        {
            // Reads the fixed positions written by Channel2String, so the input must be at least
            // ten characters.
            LORDeviceType devType = (LORDeviceType)Convert.ToInt32(channelString.Substring(0, 1));
            int netnum = Convert.ToInt32(channelString.Substring(1, 3));
            int unitnum = Convert.ToInt32(channelString.Substring(4, 3));
            int circuit = Convert.ToInt32(channelString.Substring(7, 3));

            string devTypeName = devType.ToString();

            switch ( devType )
            {
                // For a LOR device type, net 2, unit 15 and circuit 7 read as "LOR n2 u15 c7". For
                // DMX, the net is shown as the universe and the unit is omitted.
                case LORDeviceType.LOR: return devTypeName + " n" + netnum + " u" + unitnum + " c" + circuit;
                case LORDeviceType.DMX: return devTypeName + " u" + netnum + " c" + circuit;
                default: break;
            }
            // Other device types show the type name followed by the raw nine digits.
            return devTypeName + " " + channelString.Substring(1);
        }


        public void GetSEMatchingCount(PropClass prop, out int matchCount, out int eventCount)
        {
            // Counts the prop's channels that exist in the loaded sequence and totals their
            // effects. Unmatched channels add to neither count.
            matchCount = 0;
            eventCount = 0;
            foreach ( PropNodeClass node in prop.NodeList )
            {
                for ( int channelIdx = 0; channelIdx < node.ChannelCount; ++channelIdx )
                {
                    string channelString = Channel2String(node.Channels[channelIdx]);
                    SESequenceClass.Channel LORSeqChan = LORSeq.FindPhysicalChannel(channelString);
                    if ( LORSeqChan != null )
                    {
                        ++matchCount;
                        eventCount += LORSeqChan.EffectCount;
                    }
                }
            }
        }
        #endregion

        #region Load/Save Functions
        public string Load()
        {
            // Returns warning text instead of throwing. A missing LOR or XML file returns its
            // message before anything is loaded, and IsLoaded stays false.
            if ( !LORFileExists() ) return ( "Cannot find LOR file: " + LORFilename );
            if ( !PEFileExists() ) return ( "Cannot find Pixel Editor file: " + PEXmlFilename );

            DateTime StartTime = DateTime.UtcNow;
            string warnings = string.Empty;
            LORSeq = new SESequenceClass();
            try
            {
                warnings += LORSeq.Load(LORFilename);
                // The logged time covers only LORSeq.Load, not the XML read.
                TimeSpan TimeToLoad = DateTime.UtcNow - StartTime;

                Log.Write("File {0} took {1} miliseconds to load", System.IO.Path.GetFileName(LORFilename), TimeToLoad.TotalMilliseconds);

                SESequenceClass.Track track = LORSeq.GetTrack(0);
                TotalCentiseconds = track.TotalCentiseconds;
                // Example: with TotalCentiseconds 1001 and a TimerCSec of 5, (1001 + 4) / 5 = 201
                // ticks, so the final partial tick is kept.
                TotalTicks = ( TotalCentiseconds + EffectBaseClass.TimerCSec - 1 ) / EffectBaseClass.TimerCSec; //round up

                if ( HasMusicFile )
                {
                    m_MusicFilename = LORSeq.MusicFilename;
                    LORPath lorPath = new LORPath();
                    string mediaPath = lorPath[enumLORPathID.LOR_PATH_ID_MEDIA];//This is the string for the user+default path

                    // A relative music name is resolved against the media path from LORPath.
                    if ( !System.IO.Path.IsPathRooted(m_MusicFilename) )
                    {
                        m_MusicFilename = System.IO.Path.Combine(mediaPath, m_MusicFilename);
                    }

                    // If the file is not found there, the same file name beside the LOR file is
                    // tried. If neither exists, the media-path name is kept.
                    if ( !File.Exists(m_MusicFilename) )
                    {
                        string otherMusicFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(LORFilename), System.IO.Path.GetFileName(m_MusicFilename) );
                        if ( File.Exists(otherMusicFilename) )
                        {
                            m_MusicFilename = otherMusicFilename;
                        }
                    }
                }

                // Meta-channel entries are added before ReadPEFile so that its id and name
                // dictionaries include them.
                for ( int mchIdx = 0; mchIdx < LORSeq.MetaChannelCount; ++mchIdx )
                {
                    SeqPropList.Add(new SequencePropLOR(this, LORSeq.GetMetaChannel(mchIdx)));
                }
                // ReadPEFile also assigns the preview, which adds the preview-driven entries.
                warnings += ReadPEFile();
                IsLoaded = true;
            }
            catch ( Exception e )
            {
                // Any exception, including one from ReadPEFile, is logged and turned into a
                // warning. IsLoaded stays false, and entries added before the failure remain in
                // SeqPropList.
                Log.Warning(e);
                warnings += "Unable to load file: " + LORFilename;
            }
            return warnings;
        }

        public void SavePEFile()
        {

            // Keeps one backup: the old .bak is deleted, the current XML is renamed to .bak, and
            // then a fresh XML file is written.
            if ( File.Exists(PEBackupFilename) ) File.Delete(PEBackupFilename);
            if ( PEFileExists() ) File.Move(PEXmlFilename, PEBackupFilename);

            XmlWriterSettings XWSettings = new XmlWriterSettings();
            XWSettings.Indent = true;
            using ( XmlWriter xml = XmlWriter.Create(PEXmlFilename, XWSettings) )
            {
                xml.WriteStartDocument();
                xml.WriteStartElement("PixelEditorSequence");
                xml.WriteAttributeString("version", PEFileVer);
                xml.WriteAttributeString("Brightness", m_PlaybackBrightness.ToString());
                xml.WriteAttributeString("WaveHeight", m_WaveformHeight.ToString());
                // Booleans are written as "True" or "False", which Convert.ToBoolean in ReadPEFile
                // reads back.
                xml.WriteAttributeString("LockTimings", m_TimingMarksLocked.ToString());
                xml.WriteAttributeString("DragEventsWithTimings", m_DragEventsWithTimings.ToString());

                // The preview is written before SequenceProps. ReadPEFile builds its lookup
                // dictionaries when it meets the preview element, so this order lets the SeqProp
                // elements be matched.
                SharedObjects.previews.WriteXmlObject(xml, Preview);

                xml.WriteStartElement("SequenceProps");
                foreach ( SequencePropBase seqprop in SeqPropList )
                {
                    // Every pixel-editor entry is written; other entries are written only when
                    // ShowInGrid is true.
                    if ( seqprop is SequencePropPE || seqprop.ShowInGrid ) seqprop.WriteXml(xml);
                }
                xml.WriteEndElement();

                xml.WriteEndElement();
                xml.WriteEndDocument();
                xml.Close();
            }

            // The LOR file is rewritten only when timing edits have set this flag.
            if ( UnsavedSEChanges )
            {
                LORSeq.Save(LORFilename);
                UnsavedSEChanges = false;
            }

            // Cleared explicitly because clearing UnsavedSEChanges does not clear it.
            UnsavedChanges = false;
        }

        public string SaveSEBackup()
        {
            string path = Path.GetDirectoryName(LORFilename);
            string filename = Path.GetFileNameWithoutExtension(LORFilename);
            string extname = Path.GetExtension(LORFilename);
            // Inserts the local time as "-yyyyMMdd-HHmmss" before the extension, next to the
            // original file. The original file and UnsavedSEChanges are left untouched, and the
            // new path is returned.
            string BackupFilename = Path.Combine(path, filename) + DateTime.Now.ToString("-yyyyMMdd-HHmmss") + extname;
            LORSeq.Save(BackupFilename);
            return BackupFilename;
        }

        private string ReadPEFile()
        {
            List<string> missingPropNames = new List<string>();
            List<string> warnings = new List<string>();

            // Starts with no pending LOR changes. The settings below are written straight to
            // backing fields, so reading them does not flag unsaved changes.
            UnsavedSEChanges = false;

            using ( XmlReader xml = XmlReader.Create(PEXmlFilename) )
            {
                string propId;
                string propName;
                // Ids must be unique, because Add throws on a duplicate, and Load then reports the
                // whole file as unable to load. The name dictionary keeps the first entry for a
                // repeated name.
                Dictionary <string, SequencePropBase> dictForPropIds = new Dictionary<string, SequencePropBase>();
                Dictionary <string, SequencePropBase> dictForPropNames = new Dictionary<string, SequencePropBase>();
                while ( xml.Read() )
                {
                    if ( xml.IsStartElement() )
                    {
                        switch ( xml.Name )
                        {
                            case "PixelEditorSequence":
                                {
                                    // Attributes that are missing or empty leave the current
                                    // defaults in place.
                                    m_FileVersion = xml.GetAttribute("version");
                                    string tBright = xml.GetAttribute("Brightness");
                                    if ( !string.IsNullOrEmpty(tBright) ) m_PlaybackBrightness = Convert.ToInt32(tBright);
                                    string WaveHeight = xml.GetAttribute("WaveHeight");
                                    if ( !string.IsNullOrEmpty(WaveHeight) ) m_WaveformHeight = Convert.ToInt32(WaveHeight);
                                    string LockTimings = xml.GetAttribute("LockTimings");
                                    if ( !string.IsNullOrEmpty(LockTimings)) m_TimingMarksLocked = Convert.ToBoolean(LockTimings);
                                    string DragEventsWithTimings = xml.GetAttribute("DragEventsWithTimings");
                                    if ( !string.IsNullOrEmpty(DragEventsWithTimings)) m_DragEventsWithTimings = Convert.ToBoolean(DragEventsWithTimings);

                                }
                                break;

                            case "PreviewClass":
                                {
                                    string attrPreviewId = xml.GetAttribute("id");
                                    string attrPreviewName = xml.GetAttribute("Name");
                                    // Assigning the preview found by id rebuilds SeqPropList
                                    // through the Preview setter.
                                    Preview = SharedObjects.previews.FindById(attrPreviewId);

                                    if ( Preview == null )
                                    {
                                        // When the id is not found, a preview is rebuilt from the
                                        // XML subtree, initialized, named with the short filename
                                        // and the current date, and assigned, which also rebuilds
                                        // the list.
                                        string previewName = "Imported from " + ShortFilename + " on " + DateTime.Now.ToShortDateString();
                                        using ( XmlReader xmlPreview = xml.ReadSubtree() )
                                        {
                                            PreviewClass newPreview = SharedObjects.previews.ReturnNewXmlObject(xmlPreview);
                                            newPreview.Init();
                                            newPreview.Name = previewName;
                                            Preview = newPreview;
                                        }
                                        warnings.Add("Warning: the preview for this sequence was not found in your list of previews, but has been added as \"" + previewName + "\" using data in the sequence file.");
                                    }

                                    // The dictionaries are filled after the preview assignment, so
                                    // they include entries the rebuild added. They are filled only
                                    // here, so SeqProp elements that come before a preview element
                                    // match nothing.
                                    foreach ( SequencePropBase seqprop in SeqPropList )
                                    {
                                        {
                                            propId = seqprop.PropId;
                                            if ( !string.IsNullOrEmpty(propId) ) dictForPropIds.Add(propId, seqprop);
                                        }

                                        {
                                            propName = seqprop.PropName;
                                            if ( !string.IsNullOrEmpty(propName) && !dictForPropNames.ContainsKey(propName) ) dictForPropNames.Add(propName, seqprop);
                                        }
                                    }
                                }
                                break;

                            case "SeqProp":
                                {
                                    SequencePropBase seqProp;
                                    propId = xml.GetAttribute("id");

                                    {
                                        propName = xml.GetAttribute("name");
                                        // An id match wins over a name match. The matched entry
                                        // reads its own element subtree.
                                        if ( dictForPropIds.TryGetValue(propId, out seqProp) || dictForPropNames.TryGetValue(propName, out seqProp) )
                                        {
                                            using ( XmlReader xmlseqprop = xml.ReadSubtree() )
                                            {
                                                seqProp.ReadXml(xmlseqprop);
                                            }
                                        }
                                        else
                                        {
                                            // Unmatched props are only reported. SavePEFile writes
                                            // from SeqPropList alone, so their data is not written
                                            // on the next save.
                                            missingPropNames.Add(propName);                                           
                                        }
                                    }
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
            }

            // Missing props are reported only when a preview exists; otherwise the no-preview
            // warning is given instead.
            if ( !HasPreview ) warnings.Add("Warning: no preview has been assigned to this sequence\nPlease select Sequence > Assign Preview from the menu to assign a preview.");
            else if ( missingPropNames.Count > 0 )
            {
                warnings.Add("Warning: these props are in the sequence file but are not in the preview \"" + PreviewName + "\". The next time you save the sequence, data for these props will be removed: " + string.Join(", ", missingPropNames));
                // Flagged unsaved because the next save will differ from the file by leaving out
                // those props.
                UnsavedChanges = true;
            }

            // Warnings are separated by blank lines. An empty string means there were none.
            if ( warnings.Count > 0 ) return string.Join("\n\n", warnings);
            return string.Empty;
        }

        #endregion

        #region .LID Functions (.lpe.lid = Layered Intensity Data)
        public void WriteIntensityFile()
        {
            // FileMode.Create replaces any existing .pe.lid file.
            using ( BinaryWriter writer = new BinaryWriter(File.Open(this.BlobFilename, FileMode.Create), System.Text.Encoding.Unicode) )
            {
                List<SeqPropIndex> tempPropIndexes = new List<SeqPropIndex>();
                List<SeqPropIndex> channelPropIndexes = new List<SeqPropIndex>();
                List<rangeClass> ranges = new List<rangeClass>();

                // Only pixel-editor entries that wrap a single prop are included; group entries
                // are left out.
                List<SequencePropPE> peprops = SeqPropList.Where(p => ( p is SequencePropPE && p.PropOrGroup is PropClass ) ).Select(p => (SequencePropPE)p).ToList();

                // The header is three ints: file version, tick length in centiseconds, and tick
                // count.
                writer.Write(BlobFileVersion);
                writer.Write(EffectBaseClass.TimerCSec);
                writer.Write(TotalTicks);

                writer.Write(peprops.Count);//Number of sequence tracks
                for ( int propIdx = 0; propIdx < peprops.Count; ++propIdx )
                {
                    // Each name is written as a UTF-16 byte count followed by the bytes, not with
                    // BinaryWriter.Write(string).
                    byte[] namebytes = System.Text.Encoding.Unicode.GetBytes(peprops[propIdx].PropName);
                    writer.Write(namebytes.Length);
                    writer.Write(namebytes);

                    tempPropIndexes.Clear();//Make a list of every "channel" in the prop. Some may not be assignable, it doesn't matter.
                    PropClass prop = peprops[propIdx].PropOrGroup as PropClass;
                    if ( prop != null )
                    {
                        int seqPropIdx = 0;
                        foreach ( PropNodeClass node in prop.NodeList )
                        {
                            for ( int channelIdx = 0; channelIdx < node.ChannelCount; ++channelIdx )
                            {
                                // seqPropIdx counts channels in node order across the whole prop
                                // and is stored with each entry. Sorting later changes the output
                                // order but not which channel's intensity is read.
                                tempPropIndexes.Add(new SeqPropIndex(peprops[propIdx], seqPropIdx, node, channelIdx));
                                ++seqPropIdx;
                            }
                        }
                        // Sorts by device type, then net, unit and circuit, using
                        // SeqPropIndex.CompareTo.
                        tempPropIndexes.Sort();

                        ranges.Clear();//Make a new list of sequential channels SAME: TYPE, NET, and UNIT NUM
                        for ( int a = 0, b; a < tempPropIndexes.Count; a++ )
                        {
                            // Extends b while each channel is exactly one circuit above the
                            // previous one on the same device, net and unit. Example: circuits 1,
                            // 2, 3, 5 on one unit give a range starting at 1 with count 3 and one
                            // starting at 5 with count 1. A repeated circuit also starts a new
                            // range.
                            for ( b = a + 1; b < tempPropIndexes.Count; b++ ) if ( !tempPropIndexes[b].Follows(tempPropIndexes[b - 1]) ) break;
                            ranges.Add(new rangeClass((int)tempPropIndexes[a].devtype, tempPropIndexes[a].netnum, tempPropIndexes[a].unitnum, tempPropIndexes[a].circuit, tempPropIndexes[b - 1].circuit));
                            // Setting a to b - 1 lets the loop's a++ resume at the first channel
                            // outside the range just added.
                            a = b - 1;
                        }

                        //Write the channel indices to save some time later
                        writer.Write(ranges.Count);//Number of Physical Channels
                        for ( int ind = 0; ind < ranges.Count; ++ind )
                        {
                            // Each range record is devtype and netnum as ints, unitnum as one
                            // byte, and circuitStart and circuitCount as two-byte shorts.
                            writer.Write(ranges[ind].devtype);
                            writer.Write(ranges[ind].netnum);
                            writer.Write(ranges[ind].unitnum);
                            writer.Write(ranges[ind].circuitStart);
                            writer.Write(ranges[ind].circuitCount);
                        }

                        // Collects every prop's sorted channels in file order, matching the order
                        // of the ranges written above.
                        channelPropIndexes.AddRange(tempPropIndexes);
                    }
                }
                // The body is tick-major: for each tick, one byte per channel across all props in
                // range order, for TotalTicks times the channel count bytes in total.
                for ( int tick = 0; tick < TotalTicks; ++tick )
                {
                    for ( int idx = 0; idx < channelPropIndexes.Count; ++idx )
                    {
                        writer.Write(channelPropIndexes[idx].GetCorrectedIntensity(tick));
                    }
                }
            }
        }

        /// <summary>
        /// Represents one physical channel of a prop, tying the prop's flat channel index to the
        /// node channel that supplies its address.
        /// </summary>
        private class SeqPropIndex : IComparable<SeqPropIndex>
        {
            readonly SequencePropPE seqprop;
            readonly int seqPropIdx;
            readonly PropNodeClass propNode;
            readonly int propNodeIdx;

            public SeqPropIndex(SequencePropPE seqprop, int seqPropIdx, PropNodeClass propNode, int propNodeIdx)
            {
                this.seqprop = seqprop;
                this.seqPropIdx = seqPropIdx;
                this.propNode = propNode;
                this.propNodeIdx = propNodeIdx;
            }

            public byte GetCorrectedIntensity(int tick)
            {
                // Reads the composite intensity by the flat index, then applies the prop's LED
                // brightness correction when PropOrGroup is a PropClass.
                byte intensity = seqprop.GetCompositeIntensity(seqPropIdx, tick);
                PropClass prop = seqprop.PropOrGroup as PropClass;
                return ( prop != null ) ? prop.CorrectLedBrightness(intensity) : intensity;
            }

            public LORDeviceType devtype { get { return propNode.Channels[propNodeIdx].devtype; } }
            public int netnum { get { return propNode.Channels[propNodeIdx].netnum; } }
            public byte unitnum { get { return propNode.Channels[propNodeIdx].unitnum; } }
            public short circuit { get { return propNode.Channels[propNodeIdx].circuit; } }

            public int CompareTo(SeqPropIndex compare)
            {
                // Orders by device type, then net number, unit number and circuit.
                if ( this.devtype != compare.devtype ) return this.devtype.CompareTo(compare.devtype);
                if ( this.netnum != compare.netnum ) return this.netnum.CompareTo(compare.netnum);
                if ( this.unitnum != compare.unitnum ) return this.unitnum.CompareTo(compare.unitnum);
                return this.circuit.CompareTo(compare.circuit);
            }

            public bool Follows(SeqPropIndex compare)
            {
                // True only when this channel is the circuit right after compare on the same
                // device, net and unit.
                return ( this.devtype == compare.devtype && this.netnum == compare.netnum && this.unitnum == compare.unitnum && this.circuit == compare.circuit + 1 );
            }
        }

        private class rangeClass
        {
            public readonly int devtype;
            public readonly int netnum;
            public readonly byte unitnum;
            public readonly short circuitStart;
            public readonly short circuitCount;

            public rangeClass(int newDevType, int newNetNum, byte newUnitNum, short newCircuitStart, short newCircuitEnd)
            {
                devtype = newDevType;
                netnum = newNetNum;
                unitnum = newUnitNum;
                circuitStart = newCircuitStart;
                // Stored as a count: start 1 and end 3 give a count of 3.
                circuitCount = (short)( newCircuitEnd - newCircuitStart + 1 );
            }
        }

        #endregion

        public void ResetTicks(int firstTick)
        {
            // Forwards firstTick to every pixel-editor entry; other entries are skipped.
            foreach ( SequencePropBase seqprop in SeqPropList )
            {
                SequencePropPE peprop = seqprop as SequencePropPE;

                if ( peprop != null ) peprop.ResetTicks(firstTick);
            }
        }

        /// <summary>Returns all effect names from either a malformed (width = 1 xor height = 1) prop/group, all strings(props only), all shapes (props only) or (width&&height &gt;1) (currently only used for tooltips)</summary>
        public IEnumerable<string> GetEffectsRelatedToProp(IPropOrGroup PropOrGroup)
        {
            List<string> effectNames = new List<string>();

            IEnumerable<SequencePropPE> propsmatch = null;

            if ( PropOrGroup is PropClass ) //prop
            {
                PropClass prop = (PropClass)PropOrGroup;

                // A prop matches other single-prop pixel-editor entries in the same buffer shape
                // class (height 1, else width 1, else both above 1) that also have equal
                // StringType and ShapeType. A 1×1 buffer falls under height 1.
                if ( prop.BufferHt == 1 )
                {
                    propsmatch = SeqPropList.Where(sp => (sp.PropOrGroup is PropClass && sp is SequencePropPE && sp.PropOrGroup.BufferHt == 1 && (sp.PropOrGroup as PropClass).StringType == prop.StringType && (sp.PropOrGroup as PropClass).ShapeType == prop.ShapeType)).Select(sp => (SequencePropPE)sp);
                }
                else if ( prop.BufferWi == 1 )
                {
                    propsmatch = SeqPropList.Where(sp => (sp.PropOrGroup is PropClass && sp is SequencePropPE && sp.PropOrGroup.BufferWi == 1 && (sp.PropOrGroup as PropClass).StringType == prop.StringType && (sp.PropOrGroup as PropClass).ShapeType == prop.ShapeType)).Select(sp => (SequencePropPE)sp);
                }
                else
                {
                    propsmatch = SeqPropList.Where(sp => (sp.PropOrGroup is PropClass && sp is SequencePropPE && sp.PropOrGroup.BufferHt > 1 && sp.PropOrGroup.BufferWi > 1 && (sp.PropOrGroup as PropClass).StringType == prop.StringType && (sp.PropOrGroup as PropClass).ShapeType == prop.ShapeType)).Select(sp => (SequencePropPE)sp);
                }
            }
            else if ( PropOrGroup is PropGroup )
            {
                PropGroup group = (PropGroup)PropOrGroup;
                // A group matches only other group entries in the same shape class, with no string
                // or shape test.
                if ( group.BufferHt == 1 )
                {
                    propsmatch = SeqPropList.Where(sp => (sp.PropOrGroup is PropGroup && sp is SequencePropPE && sp.PropOrGroup.BufferHt == 1)).Select(sp => (SequencePropPE)sp);
                }
                else if ( group.BufferWi == 1 )
                {
                    propsmatch = SeqPropList.Where(sp => (sp.PropOrGroup is PropGroup && sp is SequencePropPE && sp.PropOrGroup.BufferWi == 1)).Select(sp => (SequencePropPE)sp);
                }
                else
                {
                    propsmatch = SeqPropList.Where(sp => (sp.PropOrGroup is PropGroup && sp is SequencePropPE && sp.PropOrGroup.BufferHt > 1 && sp.PropOrGroup.BufferWi > 1)).Select(sp => (SequencePropPE)sp);
                }
            }

            foreach ( SequencePropPE seqprop in propsmatch )
            {
                for ( int trackIdx = 0; trackIdx < seqprop.EventTrackCount; ++trackIdx )
                {
                    // Effects are collected from every event track of each matching entry, and
                    // duplicates are removed on return.
                    effectNames.AddRange(seqprop.GetEventTrackPE(trackIdx).GetAllEffects());
                }
            }

            return effectNames.Distinct();
        }

        /// <summary>Returns list of tracks which need to be recalculated, and sorts each sequence by descending physical channel count.</summary>
        /// <remarks>Avoid using indices with this collection, because tracks can be removed.</remarks>
        public List<SeqEventCollectionBase> TracksNeedingRecalc()
        {
            List<SeqEventCollectionBase> tracksToRecalc = new List<SeqEventCollectionBase>();
            List<SequencePropBase> sortedprops;
            // Locks the list instance for the whole sort and scan.
            lock (SeqPropList)
            {
                // Entries with the largest BufferSize come first, so their tracks head the
                // returned list.
                sortedprops = SeqPropList.OrderByDescending(seqprop => seqprop.BufferSize()).ToList();//long time
                foreach ( SequencePropBase seqprop in sortedprops )
                {
                    for ( int trackIdx = 0; trackIdx < seqprop.EventTrackCount; ++trackIdx )
                    {
                        SeqEventCollectionBase track = seqprop.GetEventTrack(trackIdx);
                        // Only tracks reporting NeedsRecalc are returned.
                        if ( track.NeedsRecalc() ) tracksToRecalc.Add(track);
                    }
                }
            }
            return tracksToRecalc;
        }

        public override string ToString()
        {
            return LORFilename;
        }

        public void Dispose()
        {
            // Unsubscribes first so a later preview change cannot rebuild a disposed list.
            if ( m_preview != null )
                m_preview.PropsChanged -= PreviewPropsChanged;

            foreach ( SequencePropBase prop in SeqPropList )
            {
                prop.Dispose();
            }
            SeqPropList.Clear();

            if ( LORSeq != null )
            {
                LORSeq.Dispose();
                LORSeq = null;
            }

            // After this, reading CancellationToken throws ObjectDisposedException, because the
            // source's Token property throws once the source is disposed.
            tokenSource.Dispose();
        }
    }
}

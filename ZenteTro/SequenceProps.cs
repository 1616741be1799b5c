/*
 * Turns a sequence's props, groups and meta channels into channel intensities per tick, and into
 * colours for the live preview. Each object keeps its event tracks, and CalcIntensities fills a
 * [tick][channel] byte table. GetCompositeIntensity reads that table back and adds the same tick
 * of each group the prop is in, at the group channel given by the offset. Pixel Editor props
 * render effects through a mixer node by node, at buffer positions laid out to follow the group
 * arrangement, and they also play events tick by tick for the preview. Traditional props and meta
 * channels sum the Sequence Editor effects of their channels. Each object subscribes to the
 * sequence's prop list changes when it is made and unsubscribes in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Xml;
using FenbeVio;
using LORDotNetShared;

namespace ZenteTro
{
    /// <summary>A prop, group or meta channel of a sequence: its event tracks and its calculated intensities</summary>
    public abstract class SequencePropBase : IDisposable
    {
        /// <summary>
        /// Filled by the derived constructors, which each add one track: a Pixel Editor track, or a
        /// track on a Sequence Editor channel. Callers reach the tracks by index.
        /// </summary>
        protected readonly List<SeqEventCollectionBase> m_EventTracks = new List<SeqEventCollectionBase>();
        /// <summary>
        /// Read by GetCompositeIntensity; each entry names a group and the group channel where this
        /// prop's channel 0 lands.
        /// </summary>
        private readonly List<SequencePropOffset> m_ParentGroups = new List<SequencePropOffset>();

        protected SequencePropBase(IPropOrGroup prop, SequenceClass seq)
        {
            PropOrGroup = prop;
            Sequence = seq;
            ShowInGrid = true;
            // While subscribed, the sequence holds a reference to this object through the handler;
            // Dispose removes it.
            Sequence.PropListUpdated += SequencePropListUpdated;
        }

        /// <summary>A prop edited in the preview may have other nodes: its intensities are calculated again</summary>
        private void SequencePropListUpdated(object sender, EventArgs e)
        {
            foreach ( SeqEventCollectionBase track in m_EventTracks ) track.PropsChanged();
        }

        #region Public Properties
        public string PropId { get { return ( PropOrGroup != null ) ? PropOrGroup.id : null; } }

        public virtual string PropName { get { return PropOrGroup.Name; } }

        public IPropOrGroup PropOrGroup { get; private set; }

        /// <summary>How the prop was sequenced when this was made: the prop list replaces it when the prop's method changes</summary>
        public PropSequenceMethod SequenceMethod { get { return ( this is SequencePropPE ) ? PropSequenceMethod.PixelEditor : PropSequenceMethod.Traditional; } }

        /// <summary>The groups this prop is in, with the prop's first channel in each group</summary>
        public List<SequencePropOffset> ParentGroups { get { return m_ParentGroups; } }

        public bool ShowInGrid { get; set; }

        public bool SequencedByPixelEditor { get { return ( this is SequencePropPE ); } }

        public SequenceClass Sequence { get; private set; }

        public int EventTrackCount { get { return m_EventTracks.Count; } }

        public SeqEventCollectionBase GetEventTrack(int trackIdx) => m_EventTracks[trackIdx];

        public abstract int BufferSize();
        #endregion

        #region XML (.lpe)
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SeqProp");
            // A meta channel has no prop, so its id is written as an empty string.
            writer.WriteAttributeString("id", PropId ?? string.Empty);
            writer.WriteAttributeString("name", PropName);
            writer.WriteAttributeString("ShowInGrid", ShowInGrid.ToString());
            // Only Pixel Editor tracks are saved, so a traditional prop or meta channel writes a
            // SeqProp element with no Track children.
            foreach ( SeqEventCollectionPE track in m_EventTracks.OfType<SeqEventCollectionPE>() )
            {
                track.WriteXml(writer);
            }
            writer.WriteEndElement();
        }

        /// <summary>Reads the SeqProp element the reader is on (give it a subtree reader)</summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            string showInGrid = reader.GetAttribute("ShowInGrid");
            // A missing or empty attribute keeps the current value, which the constructor sets to
            // true; Convert.ToBoolean throws on text other than true or false in any letter case.
            if ( !string.IsNullOrEmpty(showInGrid) ) ShowInGrid = Convert.ToBoolean(showInGrid);

            int trackIdx = 0;
            while ( reader.Read() )
            {
                if ( reader.IsStartElement("Track") )
                {
                    // Tracks are matched by their order in the file. A Track beyond the existing
                    // tracks, or at the place of a track that is not a Pixel Editor track, still
                    // advances the index but is not read.
                    SeqEventCollectionPE track = ( trackIdx < EventTrackCount ) ? GetEventTrack(trackIdx) as SeqEventCollectionPE : null;
                    if ( track != null ) track.ReadXml(reader);
                    ++trackIdx;
                }
            }
        }
        #endregion

        #region Intensity Data
        /// <summary>Intensities 0..255 [tick][channel], set by CalcIntensityData</summary>
        internal byte[][] IntensityData { get; set; }

        public bool NeedsRecalc()
        {
            // True as soon as any track reports a change.
            return m_EventTracks.Any(track => track.NeedsRecalc());
        }

        /// <summary>Calculates intensities [tick][channel] from the events; null if cancelled</summary>
        internal abstract byte[][] CalcIntensities(List<SeqEvent> events, CancellationToken token);

        private int OwnIntensity(int channel, int tick)
        {
            byte[][] data = IntensityData;
            // Ticks or channels out of range, and data not yet calculated, count as 0, so a group
            // with fewer ticks or channels adds nothing there.
            if ( data == null || tick < 0 || tick >= data.Length || channel < 0 || channel >= data[tick].Length ) return 0;
            return data[tick][channel];
        }

        /// <summary>Intensity 0..255 of a channel of the prop: its own plus what its groups give it</summary>
        public byte GetCompositeIntensity(int channel, int tick)
        {
            int intensity = OwnIntensity(channel, tick);
            foreach ( SequencePropOffset parent in m_ParentGroups )
            {
                // Example: prop channel 2 in a group at offset 10 reads the group's channel 12.
                // Only the group's own intensity is added, not that of the groups it is in.
                intensity += parent.SeqGroup.OwnIntensity(channel + parent.Offset, tick);
            }
            // Clamped sum: own 200 plus a group's 100 gives 300, which is returned as 255.
            return (byte)Math.Min(255, intensity);
        }
        #endregion

        public virtual void Dispose()
        {
            // Without this call the sequence keeps the handler and goes on calling it on prop list
            // changes.
            Sequence.PropListUpdated -= SequencePropListUpdated;
        }
    }

    /// <summary>A prop or group sequenced in the Pixel Editor; it plays its events for the preview</summary>
    public class SequencePropPE : SequencePropBase, IPropPlayback
    {
        /// <summary>
        /// The preview's mixer, separate from the mixer that CalcIntensities makes for itself; it
        /// is created on the first effect event that DoTick plays.
        /// </summary>
        private rgbEffectsMixClass m_PlayMixer;
        /// <summary>
        /// The event the preview mixer was last set up for; null after ResetTicks or at a tick with
        /// no event.
        /// </summary>
        private SeqEvent m_PlayEvent;
        /// <summary>
        /// The last tick given to DoTick or ResetTicks; GetMixedColor takes the event's intensity
        /// at this tick.
        /// </summary>
        private int m_PlayTick;

        public SequencePropPE(IPropOrGroup prop, SequenceClass seq)
            : base(prop, seq)
        {
            // There is exactly one track, and DoTick and GetEventTrackPE(0) rely on it being at
            // index 0.
            m_EventTracks.Add(new SeqEventCollectionPE(this));
        }

        public SeqEventCollectionPE GetEventTrackPE(int trackIdx) => (SeqEventCollectionPE)m_EventTracks[trackIdx];

        /// <summary>
        /// The size of the effect buffer in pixels, its width times its height.
        /// </summary>
        public override int BufferSize() => PropOrGroup.BufferWi * PropOrGroup.BufferHt;

        #region Nodes
        /// <summary>A node of the prop or of a prop in the group, where it is in the effect buffer, and its first channel</summary>
        private struct NodePosition
        {
            public PropClass prop;
            public PropNodeClass node;
            public int x, y, channel;
        }

        /// <summary>The nodes in channel order (a group's props one after another), placed as SharedOutput.PaintMix places them</summary>
        private List<NodePosition> NodePositions()
        {
            List<NodePosition> positions = new List<NodePosition>();
            // The running first channel: each node starts where the previous node's channels end,
            // across all the props of a group.
            int channel = 0;
            PropGroup group = PropOrGroup as PropGroup;
            // Anything that is not a group is cast to PropClass.
            List<PropClass> plist = ( group != null ) ? group.GetPropList() : new List<PropClass>() { (PropClass)PropOrGroup };
            int offset = 0;
            foreach ( PropClass prop in plist )
            {
                foreach ( PropNodeClass node in prop.NodeList )
                {
                    NodePosition pos = new NodePosition() { prop = prop, node = node, x = node.BufferX, y = node.BufferY, channel = channel };
                    if ( group != null )
                    {
                        switch ( group.Arrangement )
                        {
                            // Horizontal and vertical groups place props side by side. With prop
                            // widths 10 and 20, the second prop's nodes move 10 to the right.
                            case PropGroupArrangement.Horizontal: pos.x += offset; break;
                            case PropGroupArrangement.Vertical: pos.y += offset; break;
                            default:
                                // Any other arrangement places a node by its first screen
                                // coordinate, taken relative to the group's left and bottom
                                // boundary and scaled by the group's resolution multiplier.
                                pos.x = (int)( ( node.ScreenCoords[0].ScreenX - group.propBoundaryLeft ) * group.PreviewResMultiplier );
                                pos.y = (int)( ( node.ScreenCoords[0].ScreenY - group.propBoundaryBottom ) * group.PreviewResMultiplier );
                                break;
                        }
                    }
                    positions.Add(pos);
                    channel += node.ChannelCount;
                }
                // Advances by the prop's height in vertical groups and by its width otherwise; for
                // a lone prop it is never read.
                offset += ( group != null && group.Arrangement == PropGroupArrangement.Vertical ) ? prop.BufferHt : prop.BufferWi;
            }
            return positions;
        }

        /// <summary>Channel intensities 0..255 of a node showing the colour at intensity 0..100</summary>
        private static void SetNodeIntensities(byte[] row, NodePosition pos, Color c, int intensity)
        {
            PropClass prop = pos.prop;
            // RGB strings use three channels at the prop's colour offsets. Example: red 200 at
            // intensity 50 of 100 gives 200*50/100 = 100, and multiplying before dividing keeps
            // integer division from losing the fraction.
            if ( prop.StringType != PropStringType.Traditional )
            {
                row[pos.channel + prop.offsetR] = (byte)( c.R * intensity / SequenceClass.MaxIntensity );
                row[pos.channel + prop.offsetG] = (byte)( c.G * intensity / SequenceClass.MaxIntensity );
                row[pos.channel + prop.offsetB] = (byte)( c.B * intensity / SequenceClass.MaxIntensity );
            }
            else if ( prop.TraditionalType == PropTraditionalType.Node )
            {
                for ( int i = 0; i < pos.node.ChannelCount && i < prop.TraditionalColorList.Count; ++i )
                {
                    // Traditional node strings give each channel a fixed colour, and the effect
                    // colour's match to that colour scales the channel; channels beyond the colour
                    // list are left at 0.
                    row[pos.channel + i] = (byte)( ColorUtils.ApplyEffectColorToTradLight(c, prop.TraditionalColorList[i]) * 255 * intensity / SequenceClass.MaxIntensity );
                }
            }
            else
            {
                // Any other traditional prop uses one channel, driven by the colour's HSL
                // brightness; white at full intensity gives 255.
                row[pos.channel] = (byte)( c.GetBrightness() * 255 * intensity / SequenceClass.MaxIntensity );
            }
        }
        #endregion

        internal override byte[][] CalcIntensities(List<SeqEvent> events, CancellationToken token)
        {
            List<NodePosition> positions = NodePositions();
            // The row width is the total channel count of all nodes, which matches the channels
            // that NodePositions hands out.
            int channels = positions.Sum(pos => pos.node.ChannelCount);
            // One row per tick of the sequence; a row stays all zero where no event covers that
            // tick.
            byte[][] data = new byte[Sequence.TotalTicks][];
            rgbEffectsMixClass mixer = null;
            SeqEvent current = null;
            int evtIdx = 0;
            for ( int tick = 0; tick < data.Length; ++tick )
            {
                if ( token.IsCancellationRequested ) return null;
                data[tick] = new byte[channels];
                int csec = tick * EffectBaseClass.TimerCSec;
                while ( evtIdx < events.Count && events[evtIdx].End <= csec ) ++evtIdx;
                // The index only moves forward, past events that end at or before this time, so
                // events are expected in time order. A tick before the next event's start stays
                // dark.
                if ( evtIdx >= events.Count || events[evtIdx].Start > csec ) continue;

                SeqEvent evt = events[evtIdx];
                int intensity = evt.IntensityAt(csec);
                // An event without an effect lights the whole prop white at its intensity, so it
                // needs no mixer.
                if ( string.IsNullOrEmpty(evt.Effect) )
                {
                    foreach ( NodePosition pos in positions ) SetNodeIntensities(data[tick], pos, Color.White, intensity);
                    continue;
                }
                // Created on the first effect event and reused for later ones.
                if ( mixer == null ) mixer = new rgbEffectsMixClass(PropOrGroup);
                if ( evt != current )
                {
                    // Set up only when the event changes, so that one effect runs on across its
                    // ticks. The event's start and end are turned into ticks by integer division.
                    mixer.String2Parms(evt.Effect, evt.Start / EffectBaseClass.TimerCSec, evt.End / EffectBaseClass.TimerCSec);
                    current = evt;
                }
                mixer.DoTick(tick);
                foreach ( NodePosition pos in positions )
                {
                    SetNodeIntensities(data[tick], pos, mixer.GetMixedColor(MixChannel.MixResult, pos.x, pos.y), intensity);
                }
            }
            return data;
        }

        #region IPropPlayback
        /// <summary>Playback starts again at firstTick: the effect of the event there starts afresh</summary>
        public void ResetTicks(int firstTick)
        {
            // Clearing the event makes the next DoTick set the mixer up again, even when the event
            // is the same one.
            m_PlayEvent = null;
            m_PlayTick = firstTick;
        }

        public void DoTick(int actualtick)
        {
            m_PlayTick = actualtick;
            // Negative ticks play no event.
            SeqEvent evt = ( actualtick < 0 ) ? null : GetEventTrackPE(0).EventAt(actualtick * EffectBaseClass.TimerCSec);
            if ( evt != null && !string.IsNullOrEmpty(evt.Effect) )
            {
                if ( m_PlayMixer == null ) m_PlayMixer = new rgbEffectsMixClass(PropOrGroup);
                // Set up again only on a new event, as in CalcIntensities.
                if ( evt != m_PlayEvent ) m_PlayMixer.String2Parms(evt.Effect, evt.Start / EffectBaseClass.TimerCSec, evt.End / EffectBaseClass.TimerCSec);
                m_PlayMixer.DoTick(actualtick);
            }
            // Stored even when it is null or has no effect, so that GetMixedColor returns black or
            // plain white for it.
            m_PlayEvent = evt;
        }

        public Color GetMixedColor(MixChannel mixIdx, int x, int y)
        {
            SeqEvent evt = m_PlayEvent;
            // No event at this tick gives black.
            if ( evt == null ) return Color.Black;
            Color c = string.IsNullOrEmpty(evt.Effect) ? Color.White : m_PlayMixer.GetMixedColor(mixIdx, x, y);
            // Darkened by the intensity fraction at the play tick, so intensity 50 of 100 gives a
            // factor of 0.5.
            return ColorUtils.Darken(c, evt.IntensityAt(m_PlayTick * EffectBaseClass.TimerCSec) / (float)SequenceClass.MaxIntensity);
        }
        #endregion
    }

    /// <summary>A traditional prop or a meta channel: intensities from the effects of its channels in the Sequence Editor file</summary>
    public class SequencePropLOR : SequencePropBase
    {
        /// <summary>
        /// One entry per prop channel, in node order. An entry is null where the Sequence Editor
        /// file has no such channel, so that indices still line up with prop channels.
        /// </summary>
        private readonly List<SESequenceClass.Channel> m_Channels = new List<SESequenceClass.Channel>();
        private readonly string m_Name;

        public SequencePropLOR(IPropOrGroup prop, SequenceClass seq)
            : base(prop, seq)
        {
            PropClass propClass = prop as PropClass;
            if ( propClass != null )
            {
                foreach ( PropNodeClass node in propClass.NodeList )
                {
                    foreach ( ChannelStruct ch in node.Channels ) m_Channels.Add(seq.FindSEChannel(ch));
                }
            }
            // The track takes the first channel found in the file, or null if none is.
            m_EventTracks.Add(new SeqEventCollectionLOR(this, m_Channels.FirstOrDefault(ch => ch != null)));
        }

        public SequencePropLOR(SequenceClass seq, SESequenceClass.MetaChannel metaChannel)
            : base(null, seq)
        {
            m_Name = metaChannel.Name;
            m_Channels.Add(metaChannel);
            // Meta channels have no prop and start hidden from the grid.
            ShowInGrid = false;
            m_EventTracks.Add(new SeqEventCollectionLOR(this, metaChannel));
        }

        public override string PropName { get { return ( PropOrGroup != null ) ? PropOrGroup.Name : m_Name; } }

        /// <summary>
        /// One buffer slot per channel.
        /// </summary>
        public override int BufferSize() => m_Channels.Count;

        internal override byte[][] CalcIntensities(List<SeqEvent> events, CancellationToken token)
        {
            // Intensities come from the Sequence Editor effects of the channels.
            byte[][] data = new byte[Sequence.TotalTicks][];
            for ( int tick = 0; tick < data.Length; ++tick ) data[tick] = new byte[m_Channels.Count];
            for ( int channel = 0; channel < m_Channels.Count; ++channel )
            {
                if ( token.IsCancellationRequested ) return null;
                if ( m_Channels[channel] == null ) continue;
                foreach ( SESequenceClass.Effect effect in m_Channels[channel].Effects )
                {
                    // Starts at the tick that holds the effect's start, because integer division
                    // rounds down, and stops at the first tick at or past the effect's end or at
                    // the sequence's end.
                    for ( int tick = effect.StartCentisecond / EffectBaseClass.TimerCSec; tick < data.Length && tick * EffectBaseClass.TimerCSec < effect.EndCentisecond; ++tick )
                    {
                        int csec = tick * EffectBaseClass.TimerCSec;
                        // The first tick can begin before the effect starts when the start is not
                        // on a tick boundary; that tick is skipped.
                        if ( csec < effect.StartCentisecond ) continue;
                        // Overlapping effects add up and are clamped at 255: intensities 60 and 70
                        // of 100 give 153 + 178 = 331, which is stored as 255.
                        data[tick][channel] = (byte)Math.Min(255, data[tick][channel] + effect.IntensityAt(csec) * 255 / SequenceClass.MaxIntensity);
                    }
                }
            }
            return data;
        }
    }

    /// <summary>A group the prop is in, and the group channel where the prop's channels start</summary>
    public class SequencePropOffset
    {
        public SequencePropOffset(SequencePropBase seqgroup, int offset)
        {
            SeqGroup = seqgroup;
            Offset = offset;
        }

        public SequencePropBase SeqGroup { get; private set; }

        public int Offset { get; private set; }
    }
}

/*
 * Loads a sequence XML document into memory and sorts its channels into those with a device type
 * and meta channels without one. It also wraps each timing grid and track around its element.
 * Channels and tracks read their elements live, so RemoveEffects edits the document directly.
 * Timing grids copy their marks into a sorted list that is edited in memory and written back into
 * the document only by Save. Load must run before any other member, because every wrapper is built
 * from the loaded document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ZenteTro
{
    /// <summary>
    /// A Sequence Editor sequence file (.lms musical, .las animation). The whole XML document is kept,
    /// so what is not modelled here is saved back unchanged.
    /// </summary>
    public class SESequenceClass : IDisposable
    {
        private XDocument m_Doc;
        private readonly List<Channel> m_Channels = new List<Channel>();
        private readonly List<MetaChannel> m_MetaChannels = new List<MetaChannel>();
        private readonly List<TimingGrid> m_TimingGrids = new List<TimingGrid>();
        private readonly List<Track> m_Tracks = new List<Track>();

        #region Nested Classes
        /// <summary>One effect of a channel; intensities 0..100</summary>
        public class Effect
        {
            public int StartCentisecond { get; private set; }
            public int EndCentisecond { get; private set; }
            public int StartIntensity { get; private set; }
            public int EndIntensity { get; private set; }

            internal Effect(XElement element)
            {
                // A missing attribute reads as 0.
                StartCentisecond = (int?)element.Attribute("startCentisecond") ?? 0;
                EndCentisecond = (int?)element.Attribute("endCentisecond") ?? 0;
                int? intensity = (int?)element.Attribute("intensity");
                // A single intensity attribute means a constant level and takes precedence over
                // startIntensity and endIntensity.
                StartIntensity = intensity ?? (int?)element.Attribute("startIntensity") ?? 0;
                EndIntensity = intensity ?? (int?)element.Attribute("endIntensity") ?? 0;
            }

            public int IntensityAt(int csec)
            {
                // A zero or negative length returns the start level and so avoids dividing by
                // zero.
                if ( EndCentisecond <= StartCentisecond ) return StartIntensity;
                // A linear ramp using integer division, with no clamping; start 100 at 0 and end 0
                // at 200 gives 100 + (-100*50)/200 = 75 at csec 50.
                return StartIntensity + ( EndIntensity - StartIntensity ) * ( csec - StartCentisecond ) / ( EndCentisecond - StartCentisecond );
            }
        }

        public class Channel
        {
            protected readonly XElement m_Element;

            internal Channel(XElement element)
            {
                m_Element = element;
            }

            public string Name { get { return (string)m_Element.Attribute("name"); } }

            /// <summary>
            /// Builds new Effect objects on each call, and they are read-only copies of the
            /// element's attributes.
            /// </summary>
            public List<Effect> Effects { get { return m_Element.Elements("effect").Select(e => new Effect(e)).ToList(); } }

            /// <summary>
            /// Counts the effect elements without building Effect objects.
            /// </summary>
            public int EffectCount { get { return m_Element.Elements("effect").Count(); } }

            /// <summary>Removes every effect of the channel from the sequence</summary>
            public void RemoveEffects()
            {
                m_Element.Elements("effect").Remove();
            }

            internal static LORDeviceType DeviceType(XElement element)
            {
                string devtype = (string)element.Attribute("deviceType");
                if ( string.IsNullOrEmpty(devtype) ) return LORDeviceType.None;
                // Any other non-empty deviceType counts as LOR.
                if ( devtype.StartsWith("DMX") ) return LORDeviceType.DMX;
                return LORDeviceType.LOR;
            }

            internal string ChannelString
            {
                get
                {
                    // Combines device type, network, unit and circuit into the string that
                    // FindPhysicalChannel compares; SequenceClass.Channel2String decides how they
                    // are joined.
                    return SequenceClass.Channel2String((int)DeviceType(m_Element), AttributeNumber("network"), AttributeNumber("unit"), AttributeNumber("circuit"));
                }
            }

            private int AttributeNumber(string name)
            {
                int value;
                // A missing attribute casts to null, and TryParse fails on null or non-numeric
                // text, so either gives 0.
                return int.TryParse((string)m_Element.Attribute(name), out value) ? value : 0;
            }
        }

        /// <summary>A channel with no device: it drives no lights but holds effects</summary>
        public class MetaChannel : Channel
        {
            internal MetaChannel(XElement element)
                : base(element)
            {
            }
        }

        public class Track
        {
            private readonly XElement m_Element;

            internal Track(XElement element)
            {
                m_Element = element;
            }

            public int TotalCentiseconds { get { return (int?)m_Element.Attribute("totalCentiseconds") ?? 0; } }
        }

        public class TimingGrid
        {
            private readonly XElement m_Element;
            private readonly List<int> m_Timings;

            internal TimingGrid(XElement element)
            {
                m_Element = element;
                // Marks are sorted once here, so the index lookups below can rely on ascending
                // order.
                m_Timings = element.Elements("timing").Select(t => (int?)t.Attribute("centisecond") ?? 0).OrderBy(cs => cs).ToList();
            }

            public string Name { get { return (string)m_Element.Attribute("name"); } }

            /// <summary>
            /// A fixed grid's marks are computed from Spacing, and its stored timing list is never
            /// used for lookup or edited.
            /// </summary>
            private bool IsFixed { get { return (string)m_Element.Attribute("type") == "fixed"; } }

            /// <summary>
            /// A missing spacing, or one below 1, becomes 1, so dividing by Spacing is never a
            /// division by zero.
            /// </summary>
            private int Spacing { get { return Math.Max(1, (int?)m_Element.Attribute("spacing") ?? 1); } }

            public int TimingCount(int totalCentiseconds)
            {
                // Ceiling division: total 1000 with spacing 300 gives (1000+299)/300 = 4 marks, at
                // 0, 300, 600 and 900.
                if ( IsFixed ) return ( totalCentiseconds + Spacing - 1 ) / Spacing;
                return m_Timings.Count;
            }

            /// <summary>Index of the last timing mark at or before csec (0 if none)</summary>
            public int FindTimingIndex(int csec, int totalCentiseconds)
            {
                // With spacing 300 and total 1000, csec 650 gives 650/300 = 2, clamped to the
                // range 0..3.
                if ( IsFixed ) return Math.Min(Math.Max(0, csec / Spacing), TimingCount(totalCentiseconds) - 1);
                // FindLastIndex gives -1 when every mark is after csec, and that is raised to 0.
                int idx = m_Timings.FindLastIndex(cs => cs <= csec);
                return Math.Max(0, idx);
            }

            /// <summary>Index of the timing mark nearest csec, -1 if there is none</summary>
            public int FindClosestTimingIndex(int csec, int totalCentiseconds)
            {
                int count = TimingCount(totalCentiseconds);
                if ( count == 0 ) return -1;
                int idx = FindTimingIndex(csec, totalCentiseconds);
                // Moves to the next mark only when it is strictly closer, so a tie keeps the
                // earlier one. With marks 0 and 100, csec 60 gives 1 and csec 50 gives 0.
                if ( idx + 1 < count && Math.Abs(StartCentisecond(idx + 1, totalCentiseconds) - csec) < Math.Abs(csec - StartCentisecond(idx, totalCentiseconds)) ) ++idx;
                return idx;
            }

            public int StartCentisecond(int idx, int totalCentiseconds)
            {
                if ( idx < 0 ) return 0;
                // An index past the last mark maps to the track's end, so EndCentisecond of the
                // last mark is the total length.
                if ( idx >= TimingCount(totalCentiseconds) ) return totalCentiseconds;
                return IsFixed ? idx * Spacing : m_Timings[idx];
            }

            public int EndCentisecond(int idx, int totalCentiseconds)
            {
                return StartCentisecond(idx + 1, totalCentiseconds);
            }

            /// <summary>Moves a timing mark; refuses to move it onto or past a neighbour, and refuses on fixed grids</summary>
            public bool DragTiming(int markIdx, int newCSec, int totalCentiseconds)
            {
                // Marks stay in strictly ascending order. With marks 100, 200 and 300, mark 1 can
                // only move to a time from 101 to 299.
                if ( IsFixed || markIdx < 0 || markIdx >= m_Timings.Count ) return false;
                if ( newCSec < 0 || newCSec > totalCentiseconds ) return false;
                if ( markIdx > 0 && newCSec <= m_Timings[markIdx - 1] ) return false;
                if ( markIdx + 1 < m_Timings.Count && newCSec >= m_Timings[markIdx + 1] ) return false;
                // Only the in-memory list changes; WriteBack puts it into the document when the
                // sequence is saved.
                m_Timings[markIdx] = newCSec;
                return true;
            }

            public bool CanInsertTiming { get { return !IsFixed; } }

            public bool CanDeleteTiming { get { return !IsFixed; } }

            public void AddTiming(int csec, int arg2, int totalCentiseconds)
            {
                // A time that already has a mark is ignored. Sorting after adding keeps indices in
                // time order, so an index the caller held may now point to a different mark.
                if ( IsFixed || m_Timings.Contains(csec) ) return;
                m_Timings.Add(csec);
                m_Timings.Sort();
            }

            public void DeleteTimingAtIndex(int idx, int totalCentiseconds)
            {
                if ( IsFixed || idx < 0 || idx >= m_Timings.Count ) return;
                m_Timings.RemoveAt(idx);
            }

            internal void WriteBack()
            {
                // Fixed grids cannot be edited, so their elements stay as they were loaded.
                if ( IsFixed ) return;
                m_Element.Elements("timing").Remove();
                // Every timing element is replaced by one element per mark, in order, added after
                // the grid's other children.
                m_Element.Add(m_Timings.Select(cs => new XElement("timing", new XAttribute("centisecond", cs))));
            }
        }
        #endregion

        #region Public Properties
        public bool HasMusicFile { get { return !string.IsNullOrEmpty(MusicFilename); } }

        /// <summary>
        /// Null when the root has no musicFilename attribute, which makes HasMusicFile false.
        /// </summary>
        public string MusicFilename { get { return (string)m_Doc.Root.Attribute("musicFilename"); } }

        public int TrackCount { get { return m_Tracks.Count; } }

        public int TimingGridCount { get { return m_TimingGrids.Count; } }

        public int MetaChannelCount { get { return m_MetaChannels.Count; } }

        public TimingGrid GetTimingGrid(int idx) => m_TimingGrids[idx];

        public Track GetTrack(int idx) => m_Tracks[idx];

        public MetaChannel GetMetaChannel(int idx) => m_MetaChannels[idx];

        /// <summary>The channel with this channel string (SequenceClass.Channel2String), null if none</summary>
        public Channel FindPhysicalChannel(string channelString) => m_Channels.Find(ch => ch.ChannelString == channelString);
        #endregion

        #region Load/Save
        /// <summary>Reads the sequence; returns warnings (none are found yet)</summary>
        public string Load(string filename)
        {
            // Replaces the whole document; the lists below are cleared and rebuilt, so nothing
            // from an earlier load remains.
            m_Doc = XDocument.Load(filename);
            XElement root = m_Doc.Root;

            m_Channels.Clear();
            m_MetaChannels.Clear();
            foreach ( XElement element in root.Elements("channels").Elements("channel") )
            {
                // Only channels that have a device go into m_Channels, which is the list
                // FindPhysicalChannel searches.
                if ( Channel.DeviceType(element) == LORDeviceType.None ) m_MetaChannels.Add(new MetaChannel(element));
                else m_Channels.Add(new Channel(element));
            }

            m_TimingGrids.Clear();
            // A missing timingGrids or tracks section simply gives an empty list.
            m_TimingGrids.AddRange(root.Elements("timingGrids").Elements("timingGrid").Select(e => new TimingGrid(e)));

            m_Tracks.Clear();
            m_Tracks.AddRange(root.Elements("tracks").Elements("track").Select(e => new Track(e)));

            return string.Empty;
        }

        public void Save(string filename)
        {
            // Grids must write their marks back first, or marks that were moved, added or deleted
            // would not be in the saved file.
            foreach ( TimingGrid grid in m_TimingGrids ) grid.WriteBack();
            m_Doc.Save(filename);
        }
        #endregion

        public void Dispose()
        {
            m_Doc = null;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using FenbeVio;

namespace ZenteTro
{
    /// <summary>One event of a track: from Start to End (centiseconds), intensity ramping from StartIntensity to EndIntensity (0..100)</summary>
    public class SeqEvent
    {
        /// <summary>
        /// Immutable: every edit replaces whole events.
        /// </summary>
        public readonly int Start;
        public readonly int End;
        public readonly int StartIntensity;
        public readonly int EndIntensity;
        public readonly string Effect;

        public SeqEvent(int start, int end, int startIntensity, int endIntensity, string effect)
        {
            Start = start;
            End = end;
            StartIntensity = startIntensity;
            EndIntensity = endIntensity;
            // Effect is never null; a null effect is stored as empty.
            Effect = effect ?? string.Empty;
        }

        public int IntensityAt(int csec)
        {
            if ( End <= Start ) return StartIntensity;
            return StartIntensity + ( EndIntensity - StartIntensity ) * ( csec - Start ) / ( End - Start );
        }

        /// <summary>The part of the event between newStart and newEnd, the ramp kept</summary>
        public SeqEvent Clip(int newStart, int newEnd)
        {
            // Clamped to the event, so a clip never lengthens it. A 0..100 ramp over 0..200
            // clipped to 50..150 gives 25..75. A span that misses the event gives End <= Start,
            // which Insert drops.
            newStart = Math.Max(Start, newStart);
            newEnd = Math.Min(End, newEnd);
            return new SeqEvent(newStart, newEnd, IntensityAt(newStart), IntensityAt(newEnd), Effect);
        }
    }

    /// <summary>One row of the grid: the events of a sequence prop, and the intensities calculated from them</summary>
    public abstract class SeqEventCollectionBase
    {
        protected List<SeqEvent> m_Events = new List<SeqEvent>();
        /// <summary>
        /// Starts ahead of m_CalculatedCount, so a new row needs a recalc.
        /// </summary>
        private int m_ChangeCount = 1;
        private int m_CalculatedCount = 0;

        protected SeqEventCollectionBase(SequencePropBase seqprop)
        {
            SeqPropBase = seqprop;
        }

        public SequencePropBase SeqPropBase { get; private set; }

        public IPropOrGroup PropOrGroup { get { return SeqPropBase.PropOrGroup; } }

        /// <summary>Events in time order; they never overlap</summary>
        public IList<SeqEvent> Events { get { return m_Events.AsReadOnly(); } }

        public override string ToString()
        {
            return SeqPropBase.PropName;
        }

        #region Recalc
        public bool NeedsRecalc()
        {
            return m_CalculatedCount != m_ChangeCount;
        }

        protected void Changed()
        {
            ++m_ChangeCount;
        }

        internal void PropsChanged()
        {
            Changed();
        }

        /// <summary>Calculates the intensities of the prop, unless cancelled</summary>
        internal void Recalc(System.Threading.CancellationToken token)
        {
            // Taken before calculating. A change made during the calculation leaves the counts
            // apart, so NeedsRecalc stays true. A null result means it was cancelled and nothing
            // is stored.
            int changeCount = m_ChangeCount;
            byte[][] data = SeqPropBase.CalcIntensities(m_Events.ToList(), token);
            if ( data == null ) return;
            // The data and the count are stored together under the lock on SeqPropBase.
            lock ( SeqPropBase )
            {
                SeqPropBase.IntensityData = data;
                m_CalculatedCount = changeCount;
            }
        }
        #endregion

        #region Clipboard
        /// <summary>
        /// A clipboard cell: "01^" + span length, then for every event "^" + start,end,startIntensity,endIntensity (relative to startCSec),
        /// effect length and effect. "00^" + effect is that effect at 100 % over the whole span.
        /// </summary>
        public string Events2String(int startCSec, int endCSec)
        {
            // For span 100..300 and an event 50..150 at 100 % with effect "ab", this gives
            // "01^200^0,50,100,100,2,ab".
            StringBuilder sb = new StringBuilder("01^" + ( endCSec - startCSec ));
            foreach ( SeqEvent evt in m_Events.Where(e => e.End > startCSec && e.Start < endCSec) )
            {
                SeqEvent part = evt.Clip(startCSec, endCSec);
                // The length prefix lets the effect text contain '^' and ','.
                sb.Append("^" + ( part.Start - startCSec ) + "," + ( part.End - startCSec ) + "," + part.StartIntensity + "," + part.EndIntensity + "," + part.Effect.Length + "," + part.Effect);
            }
            return sb.ToString();
        }

        /// <summary>Reads a clipboard cell; length 0 means the events fill any span</summary>
        protected static List<SeqEvent> String2Events(string cell, out int length)
        {
            List<SeqEvent> events = new List<SeqEvent>();
            length = 0;
            if ( cell.StartsWith("00^") )
            {
                events.Add(new SeqEvent(0, 0, SequenceClass.MaxIntensity, SequenceClass.MaxIntensity, cell.Substring(3)));
                return events;
            }
            // Any other text gives no events and length 0.
            if ( !cell.StartsWith("01^") ) return events;

            int pos = 3;
            length = ReadNumber(cell, ref pos);
            while ( pos < cell.Length )
            {
                int start = ReadNumber(cell, ref pos);
                int end = ReadNumber(cell, ref pos);
                int startIntensity = ReadNumber(cell, ref pos);
                int endIntensity = ReadNumber(cell, ref pos);
                int effectLength = ReadNumber(cell, ref pos);
                events.Add(new SeqEvent(start, end, startIntensity, endIntensity, cell.Substring(pos, effectLength)));
                // The 1 skips the '^' after the effect.
                pos += effectLength + 1;
            }
            return events;
        }

        /// <summary>
        /// Reads up to the next '^' or ','. Convert.ToInt32 throws on empty or non-numeric text.
        /// </summary>
        private static int ReadNumber(string s, ref int pos)
        {
            int end = s.IndexOfAny(new char[] { '^', ',' }, pos);
            if ( end < 0 ) end = s.Length;
            int value = Convert.ToInt32(s.Substring(pos, end - pos));
            pos = Math.Min(s.Length, end + 1);
            return value;
        }
        #endregion
    }

    /// <summary>Events of a prop sequenced in the Pixel Editor. Every change can be undone through the sequence.</summary>
    public class SeqEventCollectionPE : SeqEventCollectionBase
    {
        public SeqEventCollectionPE(SequencePropPE seqprop)
            : base(seqprop)
        {
            SeqProp = seqprop;
        }

        public SequencePropPE SeqProp { get; private set; }

        #region Undo
        private void PushUndo()
        {
            // Saves a copy of the current events; undoing hands it to RestoreEvents.
            SeqProp.Sequence.Push(new UndoRedoOperation<List<SeqEvent>>(RestoreEvents), m_Events.ToList(), "Events");
        }

        private void RestoreEvents(List<SeqEvent> events)
        {
            // The current events are pushed before being replaced, so the restore is itself
            // recorded.
            PushUndo();
            m_Events = events;
            Changed();
        }
        #endregion

        #region Editing
        /// <summary>Removes what lies between startCSec and endCSec, cutting the events it overlaps</summary>
        private void Clear(int startCSec, int endCSec)
        {
            List<SeqEvent> newEvents = new List<SeqEvent>();
            foreach ( SeqEvent evt in m_Events )
            {
                // Events that only touch the span's edges are kept whole.
                if ( evt.End <= startCSec || evt.Start >= endCSec )
                {
                    newEvents.Add(evt);
                    continue;
                }
                // The parts outside the span are kept, with their ramp intact.
                if ( evt.Start < startCSec ) newEvents.Add(evt.Clip(evt.Start, startCSec));
                if ( evt.End > endCSec ) newEvents.Add(evt.Clip(endCSec, evt.End));
            }
            m_Events = newEvents;
        }

        private void Insert(SeqEvent evt)
        {
            // Drops events of no length and events dark throughout. Overlap is not checked here,
            // so callers Clear first. An event goes after those with the same start.
            if ( evt.End <= evt.Start || ( evt.StartIntensity == 0 && evt.EndIntensity == 0 ) ) return;
            int idx = m_Events.FindIndex(e => e.Start > evt.Start);
            m_Events.Insert(idx < 0 ? m_Events.Count : idx, evt);
        }

        /// <summary>Puts an event over the span, replacing what it covered; 0 % to 0 % leaves the span empty</summary>
        public void Add(int startCSec, int endCSec, int startIntensity, int endIntensity, string effect)
        {
            PushUndo();
            Clear(startCSec, endCSec);
            Insert(new SeqEvent(startCSec, endCSec, startIntensity, endIntensity, effect));
            Changed();
        }

        /// <summary>Gives the events lying wholly between startCSec and endCSec the effect; returns how many changed</summary>
        public int Modify(int startCSec, int endCSec, string effect)
        {
            // Only events wholly inside the span change. When none do, no undo entry is made.
            Func<SeqEvent, bool> inSpan = e => e.Start >= startCSec && e.End <= endCSec;
            int count = m_Events.Count(inSpan);
            if ( count == 0 ) return 0;
            PushUndo();
            m_Events = m_Events.Select(e => inSpan(e) ? new SeqEvent(e.Start, e.End, e.StartIntensity, e.EndIntensity, effect) : e).ToList();
            Changed();
            return count;
        }

        /// <summary>Pastes a clipboard cell over the span: byTime keeps the cell's times, else the cell is stretched to the span</summary>
        public void PasteCell(int startCSec, int endCSec, string cell, bool byTime)
        {
            // Unknown text gives no events, so the paste only clears the span.
            int length;
            List<SeqEvent> events = String2Events(cell, out length);
            PushUndo();
            Clear(startCSec, endCSec);
            // Stretching uses integer division: a cell of length 200 with an event at 50..150,
            // pasted over 1000..1400, gives 1100..1300.
            foreach ( SeqEvent evt in events )
            {
                if ( length == 0 ) Insert(new SeqEvent(startCSec, endCSec, evt.StartIntensity, evt.EndIntensity, evt.Effect));
                else if ( byTime )
                {
                    // Events starting at or after the span end are skipped; the rest are clipped
                    // to the span.
                    if ( startCSec + evt.Start < endCSec ) Insert(new SeqEvent(startCSec + evt.Start, startCSec + evt.End, evt.StartIntensity, evt.EndIntensity, evt.Effect).Clip(startCSec, endCSec));
                }
                else Insert(new SeqEvent(startCSec + evt.Start * ( endCSec - startCSec ) / length, startCSec + evt.End * ( endCSec - startCSec ) / length, evt.StartIntensity, evt.EndIntensity, evt.Effect));
            }
            Changed();
        }

        /// <summary>Pastes a clipboard cell at its own length again and again until the span is full</summary>
        public void PasteCellRepeat(int startCSec, int endCSec, string cell)
        {
            int length;
            List<SeqEvent> events = String2Events(cell, out length);
            // A cell without a length cannot be repeated, so it is pasted once, stretched.
            // PasteCell pushes its own undo entry.
            if ( length == 0 )
            {
                PasteCell(startCSec, endCSec, cell, false);
                return;
            }
            PushUndo();
            Clear(startCSec, endCSec);
            // A cell of length 200 over 0..500 is placed at 0, 200 and 400, and the last copy is
            // clipped at 500.
            for ( int offset = startCSec; offset < endCSec; offset += length )
            {
                foreach ( SeqEvent evt in events )
                {
                    if ( offset + evt.Start < endCSec ) Insert(new SeqEvent(offset + evt.Start, offset + evt.End, evt.StartIntensity, evt.EndIntensity, evt.Effect).Clip(startCSec, endCSec));
                }
            }
            Changed();
        }

        /// <summary>Moves the event starts and ends lying on the old timing mark to the new one</summary>
        public void MoveEventsWithTimingMark(int oldCSec, int newCSec)
        {
            Func<SeqEvent, bool> onMark = e => e.Start == oldCSec || e.End == oldCSec;
            if ( !m_Events.Any(onMark) ) return;
            PushUndo();
            List<SeqEvent> moved = m_Events.Where(onMark).Select(e => new SeqEvent(e.Start == oldCSec ? newCSec : e.Start, e.End == oldCSec ? newCSec : e.End, e.StartIntensity, e.EndIntensity, e.Effect)).ToList();
            // The moved events are taken out first and put back through Clear, so they cut into
            // the neighbours they now overlap. An event collapsed to zero or negative length is
            // dropped.
            m_Events = m_Events.Where(e => !onMark(e)).ToList();
            foreach ( SeqEvent evt in moved.Where(e => e.End > e.Start) )
            {
                Clear(evt.Start, evt.End);
                Insert(evt);
            }
            Changed();
        }
        #endregion

        #region Finding
        /// <summary>The event at startCSec, else the first one in the span</summary>
        public bool GetEffectBoundary(int startCSec, int endCSec, out string effect, out int eventStart, out int eventEnd)
        {
            // An event covering startCSec wins; otherwise the first event starting inside the span
            // is used.
            SeqEvent evt = EventAt(startCSec) ?? m_Events.FirstOrDefault(e => e.Start >= startCSec && e.Start < endCSec);
            effect = ( evt != null ) ? evt.Effect : null;
            eventStart = ( evt != null ) ? evt.Start : 0;
            eventEnd = ( evt != null ) ? evt.End : 0;
            return ( evt != null );
        }

        /// <summary>The effect of the first event in the span with an effect, and its length in ticks</summary>
        public bool FindFirstEffect(int startCSec, int endCSec, ref string effect, ref int duration)
        {
            SeqEvent evt = m_Events.FirstOrDefault(e => e.End > startCSec && e.Start < endCSec && !string.IsNullOrEmpty(e.Effect));
            if ( evt == null ) return false;
            effect = evt.Effect;
            // Integer division drops any remainder below one tick.
            duration = ( evt.End - evt.Start ) / EffectBaseClass.TimerCSec;
            return true;
        }

        public IEnumerable<string> GetAllEffects()
        {
            return m_Events.Select(e => e.Effect).Where(e => !string.IsNullOrEmpty(e)).Distinct();
        }

        /// <summary>The event at csec, null if none</summary>
        internal SeqEvent EventAt(int csec)
        {
            return m_Events.FirstOrDefault(e => e.Start <= csec && e.End > csec);
        }
        #endregion

        #region XML
        internal void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Track");
            foreach ( SeqEvent evt in m_Events )
            {
                writer.WriteStartElement("Event");
                writer.WriteAttributeString("start", evt.Start.ToString());
                writer.WriteAttributeString("end", evt.End.ToString());
                writer.WriteAttributeString("startIntensity", evt.StartIntensity.ToString());
                writer.WriteAttributeString("endIntensity", evt.EndIntensity.ToString());
                writer.WriteAttributeString("effect", evt.Effect);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>Reads the events of a Track element (not undoable: it is the loaded state)</summary>
        internal void ReadXml(XmlReader reader)
        {
            // A missing attribute reads as 0. Insert drops zero-length and all-dark events, and no
            // undo entry is made.
            m_Events.Clear();
            // The subtree reader covers only this Track; disposing it leaves the outer reader at
            // the Track's end.
            using ( XmlReader track = reader.ReadSubtree() )
            {
                while ( track.Read() )
                {
                    if ( track.IsStartElement("Event") )
                    {
                        Insert(new SeqEvent(Convert.ToInt32(track.GetAttribute("start")), Convert.ToInt32(track.GetAttribute("end")),
                            Convert.ToInt32(track.GetAttribute("startIntensity")), Convert.ToInt32(track.GetAttribute("endIntensity")), track.GetAttribute("effect")));
                    }
                }
            }
            Changed();
        }
        #endregion
    }

    /// <summary>The effects of a traditional prop's first channel or of a meta channel, as read from the Sequence Editor file</summary>
    public class SeqEventCollectionLOR : SeqEventCollectionBase
    {
        public SeqEventCollectionLOR(SequencePropLOR seqprop, SESequenceClass.Channel channel)
            : base(seqprop)
        {
            // A null channel leaves the row empty. The effects are taken as they are, without
            // Insert, so dark ones are kept.
            if ( channel != null ) m_Events = channel.Effects.Select(e => new SeqEvent(e.StartCentisecond, e.EndCentisecond, e.StartIntensity, e.EndIntensity, null)).ToList();
        }
    }
}

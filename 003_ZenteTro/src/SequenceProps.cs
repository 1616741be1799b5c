using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace ZenteTro
{
    public abstract class SequencePropBase : IDisposable
    {
        public string PropId { get { throw new NotImplementedException("issue 4"); } }
        public string PropName { get { throw new NotImplementedException("issue 4"); } }
        public IPropOrGroup PropOrGroup { get { throw new NotImplementedException("issue 4"); } }
        public PropSequenceMethod SequenceMethod { get { throw new NotImplementedException("issue 4"); } }
        public List<SequencePropOffset> ParentGroups { get { throw new NotImplementedException("issue 4"); } }
        public bool ShowInGrid { get; set; }
        public bool SequencedByPixelEditor { get { throw new NotImplementedException("issue 4"); } }
        public SequenceClass Sequence { get { throw new NotImplementedException("issue 4"); } }
        public void WriteXml(XmlWriter writer) { throw new NotImplementedException("issue 4"); }
        public void ReadXml(XmlReader reader) { throw new NotImplementedException("issue 4"); }
        public int EventTrackCount { get { throw new NotImplementedException("issue 4"); } }
        public SeqEventCollectionBase GetEventTrack(int trackIdx) { throw new NotImplementedException("issue 4"); }
        public int BufferSize() { throw new NotImplementedException("issue 4"); }
        public bool NeedsRecalc() { throw new NotImplementedException("issue 4"); }
        public byte GetCompositeIntensity(int channel, int tick) { throw new NotImplementedException("issue 4"); }
        public void Dispose() { }
    }

    public class SequencePropPE : SequencePropBase, IPropPlayback
    {
        public SequencePropPE(IPropOrGroup prop, SequenceClass seq) { throw new NotImplementedException("issue 4"); }
        public SeqEventCollectionPE GetEventTrackPE(int trackIdx) { throw new NotImplementedException("issue 4"); }
        public void ResetTicks(int firstTick) { throw new NotImplementedException("issue 4"); }
        public Color GetMixedColor(MixChannel mixIdx, int x, int y) { throw new NotImplementedException("issue 4"); }
        public void DoTick(int actualtick) { throw new NotImplementedException("issue 4"); }
    }

    public class SequencePropLOR : SequencePropBase
    {
        public SequencePropLOR(IPropOrGroup prop, SequenceClass seq) { throw new NotImplementedException("issue 4"); }
        public SequencePropLOR(SequenceClass seq, SESequenceClass.MetaChannel metaChannel) { throw new NotImplementedException("issue 4"); }
    }

    public class SequencePropOffset
    {
        public SequencePropOffset(SequencePropBase seqgroup, int offset) { throw new NotImplementedException("issue 4"); }
    }

    public abstract class SeqEventCollectionBase
    {
        public IPropOrGroup PropOrGroup { get { throw new NotImplementedException("issue 4"); } }
        public bool NeedsRecalc() { throw new NotImplementedException("issue 4"); }
        public string Events2String(int startCSec, int endCSec) { throw new NotImplementedException("issue 4"); }
    }

    public class SeqEventCollectionPE : SeqEventCollectionBase
    {
        public SequencePropPE SeqProp { get { throw new NotImplementedException("issue 4"); } }
        public void MoveEventsWithTimingMark(int oldCSec, int newCSec) { throw new NotImplementedException("issue 4"); }
        public IEnumerable<string> GetAllEffects() { throw new NotImplementedException("issue 4"); }
        public bool GetEffectBoundary(int startCSec, int endCSec, out string effect, out int eventStart, out int eventEnd) { throw new NotImplementedException("issue 4"); }
        public bool FindFirstEffect(int startCSec, int endCSec, ref string effect, ref int duration) { throw new NotImplementedException("issue 4"); }
        public int Modify(int startCSec, int endCSec, string effect) { throw new NotImplementedException("issue 4"); }
        public void Add(int startCSec, int endCSec, int startIntensity, int endIntensity, string effect) { throw new NotImplementedException("issue 4"); }
        public void PasteCell(int startCSec, int endCSec, string cell, bool byTime) { throw new NotImplementedException("issue 4"); }
        public void PasteCellRepeat(int startCSec, int endCSec, string cell) { throw new NotImplementedException("issue 4"); }
    }

    public static class CalcIntensityData
    {
        public static void BackgroundCalc(SequenceClass seq) { throw new NotImplementedException("issue 4"); }
    }

    public static class Log
    {
        public static void Write(string format, params object[] args) { throw new NotImplementedException("issue 4"); }
        public static void Warning(Exception e) { throw new NotImplementedException("issue 4"); }
    }
}

using System;

namespace ZenteTro
{
    public class SESequenceClass : IDisposable
    {
        public class TimingGrid
        {
            public int TimingCount(int totalCentiseconds) { throw new NotImplementedException("issue 4"); }
            public int FindTimingIndex(int csec, int totalCentiseconds) { throw new NotImplementedException("issue 4"); }
            public int FindClosestTimingIndex(int csec, int totalCentiseconds) { throw new NotImplementedException("issue 4"); }
            public int StartCentisecond(int idx, int totalCentiseconds) { throw new NotImplementedException("issue 4"); }
            public int EndCentisecond(int idx, int totalCentiseconds) { throw new NotImplementedException("issue 4"); }
            public bool DragTiming(int markIdx, int newCSec, int totalCentiseconds) { throw new NotImplementedException("issue 4"); }
            public bool CanInsertTiming { get { throw new NotImplementedException("issue 4"); } }
            public bool CanDeleteTiming { get { throw new NotImplementedException("issue 4"); } }
            public void AddTiming(int csec, int arg2, int totalCentiseconds) { throw new NotImplementedException("issue 4"); }
            public void DeleteTimingAtIndex(int idx, int totalCentiseconds) { throw new NotImplementedException("issue 4"); }
        }

        public class Channel
        {
            public int GetEffectEventCount { get { throw new NotImplementedException("issue 4"); } }
        }

        public class Track
        {
            public int TotalCentiseconds { get { throw new NotImplementedException("issue 4"); } }
        }

        public class MetaChannel
        {
        }

        public bool HasMusicFile { get { throw new NotImplementedException("issue 4"); } }
        public string MusicFilename { get { throw new NotImplementedException("issue 4"); } }
        public int TrackCount { get { throw new NotImplementedException("issue 4"); } }
        public int TimingGridCount { get { throw new NotImplementedException("issue 4"); } }
        public int MetaChannelCount { get { throw new NotImplementedException("issue 4"); } }
        public TimingGrid GetTimingGrid(int idx) { throw new NotImplementedException("issue 4"); }
        public Track GetTrack(int idx) { throw new NotImplementedException("issue 4"); }
        public MetaChannel GetMetaChannel(int idx) { throw new NotImplementedException("issue 4"); }
        public Channel FindPhysicalChannel(string channelString) { throw new NotImplementedException("issue 4"); }
        public string Load(string filename) { throw new NotImplementedException("issue 4"); }
        public void Save(string filename) { throw new NotImplementedException("issue 4"); }
        public void Dispose() { }
    }
}

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenteTro
{
    /// <summary>Calculates in the background the intensities of the sequence's tracks that need it</summary>
    public static class CalcIntensityData
    {
        /// <summary>
        /// Holds the sequences that have a running task. It is also the lock for every change of
        /// IntensityDataState.
        /// </summary>
        private static readonly HashSet<SequenceClass> m_Running = new HashSet<SequenceClass>();

        /// <summary>Starts the calculation; if one is running for the sequence, it also takes up the tracks changed since it started</summary>
        /// <remarks>IntensityDataState is set inside the lock, so that a task that is ending cannot set Complete after a new start.</remarks>
        public static void BackgroundCalc(SequenceClass seq)
        {
            bool start;
            lock ( m_Running )
            {
                // Add returns false when a task is already running. That task rereads
                // TracksNeedingRecalc on each pass, so it picks up the new tracks.
                start = m_Running.Add(seq);
                seq.IntensityDataState = IntensityDataStateEnum.Calculating;
            }
            if ( start ) Task.Run(() => Calc(seq));
        }

        private static void Calc(SequenceClass seq)
        {
            try
            {
                while ( true )
                {
                    List<SeqEventCollectionBase> tracks;
                    bool cancelled;
                    lock ( m_Running )
                    {
                        tracks = seq.TracksNeedingRecalc();
                        cancelled = seq.CancellationToken.IsCancellationRequested;
                        // The removal happens under the same lock as the check, so any later
                        // BackgroundCalc starts a fresh task instead of relying on this one.
                        if ( tracks.Count == 0 || cancelled ) m_Running.Remove(seq);
                    }
                    if ( tracks.Count == 0 )
                    {
                        lock ( m_Running )
                        {
                            // A new start came in after the removal. Its task owns the state,
                            // which stays Calculating.
                            if ( m_Running.Contains(seq) ) return;
                            seq.IntensityDataState = IntensityDataStateEnum.Complete;
                        }
                        return;
                    }
                    if ( cancelled ) return;

                    foreach ( SeqEventCollectionBase track in tracks )
                    {
                        track.Recalc(seq.CancellationToken);
                    }
                }
            }
            catch ( Exception e )
            {
                Log.Warning(e);
                // Releases the sequence so a later start can run again. The state is left as it
                // was.
                lock ( m_Running )
                {
                    m_Running.Remove(seq);
                }
            }
        }
    }

    public static class Log
    {
        public static void Write(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(string.Format(format, args));
        }

        public static void Warning(Exception e)
        {
            System.Diagnostics.Trace.WriteLine("Warning: " + e);
        }
    }
}

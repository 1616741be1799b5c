using System.Collections.Generic;
using System.Linq;

namespace ZenteTro
{
    /// <summary>
    /// Moves the Sequence Editor data of a Pixel Editor prop's channels into the Pixel Editor (the menu Sequence, Migration Tools)
    /// </summary>
    public static class SequenceMigration
    {
        /// <summary>The channels of the prop that the Sequence Editor file holds</summary>
        private static List<SESequenceClass.Channel> SEChannels(SequencePropPE seqprop)
        {
            // Only a single prop has nodes, so a group or anything else yields no channels.
            PropClass prop = seqprop.PropOrGroup as PropClass;
            if ( prop == null ) return new List<SESequenceClass.Channel>();
            // Channels that the Sequence Editor file does not hold are dropped.
            return prop.NodeList.SelectMany(node => node.Channels).Select(ch => seqprop.Sequence.FindSEChannel(ch)).Where(ch => ch != null).ToList();
        }

        /// <summary>
        /// Copies the effects of the prop's Sequence Editor channels into its Pixel Editor events: events without a pixel effect
        /// (the whole prop at the effect's intensity), with the effect's times and intensities. Where the channels' effects
        /// overlap, the brightest one is taken.
        /// </summary>
        public static void CopySEChannelData(this SequencePropPE seqprop)
        {
            // Effects that end at or before their start would give empty spans, so they are left
            // out.
            List<SESequenceClass.Effect> effects = SEChannels(seqprop).SelectMany(ch => ch.Effects).Where(e => e.EndCentisecond > e.StartCentisecond).ToList();
            // Every start and end point, once each and in order. Between two neighbouring points,
            // the set of covering effects stays the same. For example, effects 0-100 and 50-150
            // give the points 0, 50, 100 and 150.
            List<int> bounds = effects.SelectMany(e => new[] { e.StartCentisecond, e.EndCentisecond }).Distinct().OrderBy(csec => csec).ToList();
            SeqEventCollectionPE track = seqprop.GetEventTrackPE(0);

            SESequenceClass.Effect current = null;
            int currentStart = 0;
            for ( int idx = 0; idx < bounds.Count; ++idx )
            {
                SESequenceClass.Effect brightest = null;
                // The last point has no span after it, so brightest stays null there. That closes
                // the run still open.
                if ( idx + 1 < bounds.Count )
                {
                    // Effects are ranked at the span's middle, so ramps compare fairly. For
                    // example, the span 50-100 is ranked at 75.
                    int mid = ( bounds[idx] + bounds[idx + 1] ) / 2;
                    // Only effects that cover the whole span compete. The sort is stable, so on a
                    // tie the first in channel and effect order wins.
                    brightest = effects.Where(e => e.StartCentisecond <= bounds[idx] && e.EndCentisecond >= bounds[idx + 1]).OrderByDescending(e => e.IntensityAt(mid)).FirstOrDefault();
                }
                // Neighbouring spans with the same brightest effect become one event.
                if ( brightest == current ) continue;
                // The run ends where the brightest effect changes. It takes that effect's
                // intensities at the run's start and end. Spans with no effect give no event.
                if ( current != null ) track.Add(currentStart, bounds[idx], current.IntensityAt(currentStart), current.IntensityAt(bounds[idx]), null);
                current = brightest;
                currentStart = bounds[idx];
            }
        }

        /// <summary>Removes the effects of the prop's channels from the Sequence Editor file (saved with the sequence)</summary>
        public static void RemoveSEChannelData(this SequencePropPE seqprop)
        {
            foreach ( SESequenceClass.Channel LORSeqChan in SEChannels(seqprop) )
            {
                LORSeqChan.RemoveEffects();
            }
            // Copy before removing: CopySEChannelData reads the effects removed here.
            seqprop.Sequence.UnsavedSEChanges = true;
        }
    }
}

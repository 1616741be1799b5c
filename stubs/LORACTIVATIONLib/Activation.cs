// Stand-in for the maker's licence component (COM). It always refuses: the lowest feature level,
// no licence holder, no intensity files. Nothing unlocks it.
namespace LORACTIVATIONLib
{
    public enum enumFeatureLevel
    {
        Unlicensed
    }

    public class Activation
    {
        public enumFeatureLevel FeatureLevel { get { return enumFeatureLevel.Unlicensed; } }

        public string FeatureLevelName { get { return "Unlicensed"; } }

        public string licenseName { get { return string.Empty; } }

        public bool SupportsIntensityBlobs { get { return false; } }
    }
}

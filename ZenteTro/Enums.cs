/*
 * Enumerations used by the sequence, mixing and prop code: how far intensity calculation has got,
 * a channel's device type, the mix layers and modes, and how props are arranged, sequenced, wired
 * and shaped.
 */
namespace ZenteTro
{
    public enum IntensityDataStateEnum
    {
        Unknown,
        Calculating,
        Complete
    }

    /// <summary>Device type of a channel: its value is the first digit of a channel string.</summary>
    public enum LORDeviceType
    {
        None = 0,
        LOR = 1,
        DMX = 2
    }

    public enum MixChannel
    {
        MixLeft = 0,
        MixRight = 1,
        MixResult = 2,
        /// <summary>
        /// SecondLayer has the same value as MixResult (2), so a switch cannot have a separate case
        /// for each.
        /// </summary>
        SecondLayer = MixResult
    }

    public enum MixType
    {
        Left,
        Right,
        Sum,
        Blend,
        Multiply,
        EdgeOnly,
        EdgeBlend
    }

    public enum MixBrightnessMode
    {
        Normal,
        Brightness,
        StrobeSpeed,
        FadeSpeed
    }

    public enum PropGroupArrangement
    {
        Horizontal,
        Vertical,
        Preview,
        /// <summary>
        /// ByPosition has the same value as Preview.
        /// </summary>
        ByPosition = Preview
    }

    public enum PropSequenceMethod
    {
        PixelEditor,
        Traditional,
        /// <summary>
        /// Pixel and Manual have the same value as PixelEditor (0), so this enum has only two
        /// distinct values.
        /// </summary>
        Pixel = PixelEditor,
        Manual = PixelEditor
    }

    public enum PropStringType
    {
        RGB,
        RGBFlat,
        Traditional
    }

    public enum PropTraditionalType
    {
        Node,
        Strobe,
        Twinkle
    }

    public enum PropShapeType
    {
        Line,
        Matrix
    }
}

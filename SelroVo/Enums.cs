/*
 * Enumerations for playback location, play state, playback range and paste mode.
 */
namespace SelroVo
{
    public enum PlaybackLocationEnum
    {
        hidden,
        MainWindow,
        SeparateWindow
    }

    public enum PlayStateEnum
    {
        Stopped,
        Playing,
        Paused
    }

    public enum PlaybackRange
    {
        All,
        Visible,
        ToHere,
        ToEnd,
        /// <summary>
        /// Full, ToTimeMark and FromTimeMark are aliases with the same values as All, ToHere and
        /// ToEnd.
        /// </summary>
        Full = All,
        ToTimeMark = ToHere,
        FromTimeMark = ToEnd
    }

    public enum PasteMode
    {
        PasteByCell,
        PasteByTime,
        StretchToFit,
        RepeatToFit
    }
}

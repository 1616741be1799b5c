// Stand-in for the play states of the Windows Media Player COM interop (WMPLib): the ones the program uses.
namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined,
        wmppsStopped,
        wmppsPaused,
        wmppsPlaying,
        wmppsMediaEnded
    }
}

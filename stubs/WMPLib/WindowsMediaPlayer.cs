// Stand-in for the Windows Media Player that FormPreviewPlay hosts (WMPLib.WindowsMediaPlayer of the COM
// interop): a clock, no sound. Setting URL starts the file playing from 0 (the player's autoStart);
// controls plays, pauses and stops it and gives and takes the position in seconds; playState tells the state.
using System.ComponentModel;
using System.Diagnostics;

namespace WMPLib
{
    public interface IWMPControls
    {
        double currentPosition { get; set; }
        void play();
        void pause();
        void stop();
    }

    public class WindowsMediaPlayer : Component, IWMPControls
    {
        private readonly Stopwatch m_clock = new Stopwatch();
        private double m_position;
        private string m_url = string.Empty;

        public WindowsMediaPlayer(IContainer container)
        {
            container.Add(this);
        }

        public string URL
        {
            get { return m_url; }
            set
            {
                stop();
                m_url = value ?? string.Empty;
                play();
            }
        }

        public IWMPControls controls { get { return this; } }

        public WMPPlayState playState { get; private set; }

        public double currentPosition
        {
            get { return m_position + m_clock.Elapsed.TotalSeconds; }
            set
            {
                m_position = value;
                if (m_clock.IsRunning)
                {
                    m_clock.Restart();
                }
                else
                {
                    m_clock.Reset();
                }
            }
        }

        public void play()
        {
            if (m_url.Length == 0 || playState == WMPPlayState.wmppsPlaying)
            {
                return;
            }
            m_clock.Start();
            playState = WMPPlayState.wmppsPlaying;
        }

        public void pause()
        {
            if (playState != WMPPlayState.wmppsPlaying)
            {
                return;
            }
            m_clock.Stop();
            playState = WMPPlayState.wmppsPaused;
        }

        public void stop()
        {
            m_clock.Reset();
            m_position = 0;
            playState = WMPPlayState.wmppsStopped;
        }
    }
}

// Stand-in for the maker's shared library's multimedia timer: a periodic timer on a background thread.
using System;
using System.Threading;

namespace LORDotNetShared
{
    public class MultimediaElapsedEventArgs : EventArgs
    {
    }

    public class MultimediaTimer : IDisposable
    {
        private readonly int m_interval;
        private Timer m_timer;

        public MultimediaTimer(int intervalMilliseconds)
        {
            m_interval = intervalMilliseconds;
        }

        public event EventHandler<MultimediaElapsedEventArgs> Elapsed;

        public void Start()
        {
            Stop();
            m_timer = new Timer(state =>
            {
                EventHandler<MultimediaElapsedEventArgs> handler = Elapsed;
                if (handler != null)
                {
                    handler(this, new MultimediaElapsedEventArgs());
                }
            }, null, m_interval, m_interval);
        }

        public void Stop()
        {
            if (m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }
        }

        public void Close()
        {
            Stop();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}

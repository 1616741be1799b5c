// Stand-in for the link to the control-panel program that drives real lights. It sends nothing: it keeps
// the channel intensities of the last block sent (LastBlock), for a try or a test to read.
using System;
using System.Collections.Generic;

namespace SelroVo
{
    public static class CommClient
    {
        private static readonly object blockLock = new object();
        private static Dictionary<string, byte> m_block = new Dictionary<string, byte>();
        private static Dictionary<string, byte> m_lastBlock = new Dictionary<string, byte>();

        public static string AppIdentity { get; set; }

        public static bool Enabled { get; set; }

        // the stand-in never loses its connection
        public static event EventHandler ConnectionFailure { add { } remove { } }

        /// <summary>Channel intensities of the last block sent, keyed "devtype:netnum:unitnum:circuit".</summary>
        public static Dictionary<string, byte> LastBlock
        {
            get
            {
                lock (blockLock)
                {
                    return new Dictionary<string, byte>(m_lastBlock);
                }
            }
        }

        public static string ChannelKey(int devtype, int netnum, byte unitnum, short circuit)
        {
            return devtype + ":" + netnum + ":" + unitnum + ":" + circuit;
        }

        public static void StartBlock()
        {
            lock (blockLock)
            {
                m_block = new Dictionary<string, byte>();
            }
        }

        public static void SetChannel(int devtype, int netnum, byte unitnum, short circuit, byte intensity)
        {
            lock (blockLock)
            {
                m_block[ChannelKey(devtype, netnum, unitnum, circuit)] = intensity;
            }
        }

        public static void SendBlock()
        {
            lock (blockLock)
            {
                m_lastBlock = m_block;
            }
        }

        public static void LightsOff()
        {
            lock (blockLock)
            {
                m_lastBlock = new Dictionary<string, byte>();
            }
        }
    }
}

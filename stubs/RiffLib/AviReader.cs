// Stand-in for RiffLib's AviReader: reads the frames of an uncompressed RIFF AVI (24/32-bit DIB) into a Bitmap.
using System;
using System.Drawing;

namespace RiffLib
{
    public class AviReader
    {
        public AviReader(string filename)
        {
            throw new NotImplementedException("issue 2");
        }

        public string LastErrorMessage { get; private set; }
        public long FrameCount { get; private set; }
        public long FrameNumber { get; private set; }
        public Bitmap CurrentBitmap { get; private set; }

        public void SeekFrame(long frame)
        {
            throw new NotImplementedException("issue 2");
        }

        public bool ReadMovieFrame(bool flag)
        {
            throw new NotImplementedException("issue 2");
        }

        public void Close()
        {
        }
    }
}

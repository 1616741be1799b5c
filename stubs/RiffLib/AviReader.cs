// Stand-in for RiffLib's AviReader: reads the frames of an uncompressed RIFF AVI (24/32-bit DIB) into a Bitmap.
// Only the members the Pixel Editor calls (EffectMovie): open, seek, read a frame, close.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace RiffLib
{
    public class AviReader
    {
        private FileStream m_stream;
        private BinaryReader m_reader;
        private readonly List<long> m_framePositions = new List<long>();   // file position of each frame's data
        private readonly List<int> m_frameSizes = new List<int>();
        private int m_width;
        private int m_height;
        private bool m_bottomUp;
        private int m_bytesPerPixel;
        private string m_videoStream;   // "00", "01"...: number of the video stream, prefix of its frame chunks

        /// <summary>Opens the file and finds its frames; a file it cannot read leaves LastErrorMessage set.</summary>
        public AviReader(string filename)
        {
            LastErrorMessage = string.Empty;
            try
            {
                m_stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                m_reader = new BinaryReader(m_stream);
                if (ReadFourCC() != "RIFF")
                {
                    throw new InvalidDataException("not a RIFF file");
                }
                long end = Math.Min(m_stream.Length, 8 + m_reader.ReadUInt32());
                if (ReadFourCC() != "AVI ")
                {
                    throw new InvalidDataException("not an AVI file");
                }
                ReadChunks(end, -1);
                if (m_videoStream == null)
                {
                    throw new InvalidDataException("no video stream");
                }
                CurrentBitmap = new Bitmap(m_width, m_height, PixelFormat.Format32bppRgb);
                FrameCount = m_framePositions.Count;
            }
            catch (Exception ex)
            {
                LastErrorMessage = ex.Message;
                Close();
            }
        }

        public string LastErrorMessage { get; private set; }

        public long FrameCount { get; private set; }

        /// <summary>The frame that ReadMovieFrame reads next</summary>
        public long FrameNumber { get; private set; }

        public Bitmap CurrentBitmap { get; private set; }

        public void SeekFrame(long frame)
        {
            FrameNumber = frame;
        }

        /// <summary>Reads frame FrameNumber into CurrentBitmap, then moves on to the next frame when moveNext is set.</summary>
        public bool ReadMovieFrame(bool moveNext)
        {
            if (m_reader == null || FrameNumber < 0 || FrameNumber >= FrameCount)
            {
                return false;
            }
            int size = m_frameSizes[(int)FrameNumber];
            if (size > 0)   // an empty chunk repeats the frame before
            {
                int stride = (m_width * m_bytesPerPixel + 3) & ~3;
                if (size < stride * m_height)
                {
                    LastErrorMessage = "frame " + FrameNumber + " is too short";
                    return false;
                }
                m_stream.Position = m_framePositions[(int)FrameNumber];
                byte[] dib = m_reader.ReadBytes(stride * m_height);
                int[] pixels = new int[m_width * m_height];
                for (int y = 0; y < m_height; y++)
                {
                    int row = (m_bottomUp ? m_height - 1 - y : y) * stride;
                    for (int x = 0; x < m_width; x++)
                    {
                        int i = row + x * m_bytesPerPixel;
                        pixels[y * m_width + x] = (255 << 24) | (dib[i + 2] << 16) | (dib[i + 1] << 8) | dib[i];
                    }
                }
                BitmapData data = CurrentBitmap.LockBits(new Rectangle(0, 0, m_width, m_height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
                Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);   // 32-bit rows have no padding
                CurrentBitmap.UnlockBits(data);
            }
            if (moveNext)
            {
                FrameNumber++;
            }
            return true;
        }

        public void Close()
        {
            if (m_reader != null)
            {
                m_reader.Close();
                m_reader = null;
                m_stream = null;
            }
            if (CurrentBitmap != null)
            {
                CurrentBitmap.Dispose();
                CurrentBitmap = null;
            }
        }

        private string ReadFourCC()
        {
            return Encoding.ASCII.GetString(m_reader.ReadBytes(4));
        }

        /// <summary>Walks the chunks up to end: the stream lists of the header, and the video frames of the movi list.</summary>
        private void ReadChunks(long end, int streamNumber)
        {
            int streams = 0;
            while (m_stream.Position + 8 <= end)
            {
                string id = ReadFourCC();
                int size = m_reader.ReadInt32();
                long next = m_stream.Position + size + (size & 1);   // chunks are padded to an even size
                if (id == "LIST")
                {
                    string type = ReadFourCC();
                    ReadChunks(Math.Min(next, end), type == "strl" ? streams++ : streamNumber);
                }
                else if (id == "strh" && ReadFourCC() == "vids" && m_videoStream == null)
                {
                    m_videoStream = streamNumber.ToString("00");
                }
                else if (id == "strf" && m_videoStream == streamNumber.ToString("00"))
                {
                    m_reader.ReadInt32();   // biSize
                    m_width = m_reader.ReadInt32();
                    int height = m_reader.ReadInt32();
                    m_reader.ReadInt16();   // biPlanes
                    int bitCount = m_reader.ReadInt16();
                    int compression = m_reader.ReadInt32();
                    if (compression != 0 || (bitCount != 24 && bitCount != 32))
                    {
                        throw new NotSupportedException("only uncompressed 24 or 32 bit video can be read");
                    }
                    m_bytesPerPixel = bitCount / 8;
                    m_bottomUp = height > 0;
                    m_height = Math.Abs(height);
                }
                else if (m_videoStream != null && id.StartsWith(m_videoStream) && (id.EndsWith("db") || id.EndsWith("dc")))
                {
                    m_framePositions.Add(m_stream.Position);
                    m_frameSizes.Add(size);
                }
                m_stream.Position = next;
            }
        }
    }
}

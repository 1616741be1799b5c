/*
 * Paints a time ruler with a waveform of the music file below it, and owns the horizontal view of
 * the sequence grid: the first visible centisecond and the zoom in pixels per centisecond. Changes
 * to the view through FirstCentisecond, TotalCentiseconds or Zoom raise ViewChanged so the grid
 * can scroll along. The waveform is read on a background thread into one peak value per
 * centisecond and handed back to the UI thread with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FenbeVio;
using NAudio.Wave;
using NLayer;

namespace SelroVoControls
{
    /// <summary>
    /// The time ruler above the sequence grid, with the waveform of the music under it.
    /// It also holds the horizontal view of the grid: the first visible centisecond and the zoom.
    /// </summary>
    public class PE_Timeline_Control : UserControl
    {
        private const int RulerHeight = 20;
        /// <summary>
        /// Waveform area heights in pixels for WaveformHeight values 0 to 3; the control's height
        /// is RulerHeight plus the chosen entry.
        /// </summary>
        private static readonly int[] WaveformHeights = new int[] { 0, 40, 80, 140 };

        private int m_TotalCentiseconds;
        private int m_FirstCentisecond;
        private double m_PixelsPerCentisecond = 0.5;
        private int m_WaveformHeight;
        private float[] m_Peaks;   // loudest sample of each centisecond, 0..1
        private string m_MusicFilename;

        public event EventHandler ViewChanged;

        public PE_Timeline_Control()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Black;
            ForeColor = Color.Silver;
            Height = RulerHeight;
        }

        #region View
        public int TotalCentiseconds
        {
            get { return m_TotalCentiseconds; }
            set
            {
                m_TotalCentiseconds = value;
                // Clamps the current first centisecond again to the new total.
                FirstCentisecond = m_FirstCentisecond;
                Invalidate();
            }
        }

        public int FirstCentisecond
        {
            get { return m_FirstCentisecond; }
            set
            {
                // The view can go no further than half its width past the end; at 0.5 pixels per
                // centisecond a 400-pixel control shows 800, so with a total of 1000 the largest
                // first centisecond is 600. A total below half the view clamps to 0.
                int newValue = Math.Max(0, Math.Min(value, m_TotalCentiseconds - VisibleCentiseconds / 2));
                if (newValue == m_FirstCentisecond) return;
                m_FirstCentisecond = newValue;
                OnViewChanged();
            }
        }

        /// <summary>Number of centiseconds the control's width shows</summary>
        public int VisibleCentiseconds
        {
            get { return (int)(Width / m_PixelsPerCentisecond); }
        }

        /// <summary>Zooms by factor and keeps the centisecond at the given pixel where it is</summary>
        public void Zoom(double factor, int pixel)
        {
            int centisecond = Pixel2Centisecond(pixel);
            // Zoom stays between 0.01 and 20 pixels per centisecond.
            m_PixelsPerCentisecond = Math.Max(0.01, Math.Min(20, m_PixelsPerCentisecond * factor));
            // A clamped value is never below 0, so after this the setter always sees a change and
            // raises ViewChanged, even when the first centisecond stays the same.
            m_FirstCentisecond = -1;   // so that setting it raises ViewChanged
            // With first 0, pixel 100 and 0.5 pixels per centisecond, the centisecond at that
            // pixel is 200; zooming by 2 gives 1 pixel per centisecond and a first centisecond of
            // 200 - 100 = 100, so pixel 100 still shows 200.
            FirstCentisecond = centisecond - (int)(pixel / m_PixelsPerCentisecond);
        }

        private void OnViewChanged()
        {
            Invalidate();
            if (ViewChanged != null) ViewChanged(this, EventArgs.Empty);
        }

        public int Pixel2Centisecond(int pixel)
        {
            // Floor keeps the result correct for pixels left of the control, where the quotient is
            // negative.
            return m_FirstCentisecond + (int)Math.Floor(pixel / m_PixelsPerCentisecond);
        }

        public int Centisecond2Pixel(int centisecond)
        {
            return (int)Math.Round((centisecond - m_FirstCentisecond) * m_PixelsPerCentisecond);
        }

        /// <summary>The ticks from the left to the right edge of the control</summary>
        public void VisibleTickRange(out int first, out int last)
        {
            first = m_FirstCentisecond / EffectBaseClass.TimerCSec;
            // The last tick stops at the end of the music even if the control is wider than it.
            last = Math.Min(Pixel2Centisecond(Width), m_TotalCentiseconds) / EffectBaseClass.TimerCSec;
        }
        #endregion

        #region Waveform
        /// <summary>Waveform size: 0 hidden, 1 small, 2 medium, 3 large</summary>
        public int WaveformHeight
        {
            get { return m_WaveformHeight; }
            set
            {
                m_WaveformHeight = Math.Max(0, Math.Min(WaveformHeights.Length - 1, value));
                Height = RulerHeight + WaveformHeights[m_WaveformHeight];
                Invalidate();
            }
        }

        /// <summary>Reads the music file (WAV or MP3) in the background and shows its waveform</summary>
        public void LoadWaveform(string musicFilename)
        {
            m_MusicFilename = musicFilename;
            // The old waveform is dropped and repainted away at once, before the new file is read.
            m_Peaks = null;
            Invalidate();
            if (String.IsNullOrEmpty(musicFilename) || !File.Exists(musicFilename))
            {
                return;
            }
            Thread thread = new Thread(() =>
            {
                float[] peaks = null;
                try
                {
                    peaks = ReadPeaks(musicFilename);
                }
                catch (Exception)
                {
                    // an unreadable music file shows no waveform
                }
                // The result is only sent back if the control still has a window handle to invoke
                // on.
                if (peaks != null && IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(new Action(() =>
                    {
                        // If another file was loaded while this one was being read, this result is
                        // thrown away.
                        if (m_MusicFilename == musicFilename)
                        {
                            m_Peaks = peaks;
                            Invalidate();
                        }
                    }));
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>The loudest sample of every centisecond of a WAV (NAudio) or MP3 (NLayer) file</summary>
        private static float[] ReadPeaks(string musicFilename)
        {
            if (Path.GetExtension(musicFilename).Equals(".mp3", StringComparison.OrdinalIgnoreCase))
            {
                using (MpegFile mp3 = new MpegFile(musicFilename))
                {
                    return ReadPeaks((buffer, count) => mp3.ReadSamples(buffer, 0, count), mp3.SampleRate, mp3.Channels);
                }
            }
            using (WaveFileReader wav = new WaveFileReader(musicFilename))
            {
                ISampleProvider samples = wav.ToSampleProvider();
                return ReadPeaks((buffer, count) => samples.Read(buffer, 0, count), samples.WaveFormat.SampleRate, samples.WaveFormat.Channels);
            }
        }

        private static float[] ReadPeaks(Func<float[], int, int> read, int sampleRate, int channels)
        {
            // The buffer holds one second of interleaved samples for all channels.
            float[] buffer = new float[sampleRate * channels];
            List<float> peaks = new List<float>();
            long sample = 0;   // samples of all channels read so far
            int count;
            while ((count = read(buffer, buffer.Length)) > 0)
            {
                for (int i = 0; i < count; i++, sample++)
                {
                    // The frame index times 100 over the sample rate; at 44100 Hz stereo, sample
                    // 882 is frame 441 and falls in centisecond 1, so each centisecond covers 441
                    // frames.
                    int centisecond = (int)(sample / channels * 100 / sampleRate);
                    // Centiseconds rise by at most one per sample, so a new peak is appended
                    // exactly when the first sample of a new centisecond arrives.
                    if (centisecond == peaks.Count)
                    {
                        peaks.Add(0);
                    }
                    peaks[centisecond] = Math.Max(peaks[centisecond], Math.Min(1f, Math.Abs(buffer[i])));
                }
            }
            return peaks.ToArray();
        }
        #endregion

        #region Paint
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int endPixel = Math.Min(Width, Centisecond2Pixel(m_TotalCentiseconds));

            // waveform
            int waveHeight = Height - RulerHeight;
            if (waveHeight > 0 && m_Peaks != null)
            {
                int middle = RulerHeight + waveHeight / 2;
                using (Pen pen = new Pen(Color.FromArgb(0, 160, 0)))
                {
                    for (int x = 0; x < endPixel; x++)
                    {
                        int first = Math.Max(0, Pixel2Centisecond(x));
                        // When zoomed in past one pixel per centisecond, a column covers no whole
                        // centisecond, so at least one is taken; the end is clamped to the peaks
                        // read.
                        int last = Math.Min(m_Peaks.Length, Math.Max(first + 1, Pixel2Centisecond(x + 1)));
                        float peak = 0;
                        for (int cs = first; cs < last; cs++)
                        {
                            peak = Math.Max(peak, m_Peaks[cs]);
                        }
                        // A full-scale peak fills the area minus one pixel; a 40-pixel waveform
                        // centred at 40 reaches from 21 to 59.
                        int half = (int)(peak * (waveHeight / 2 - 1));
                        g.DrawLine(pen, x, middle - half, x, middle + half);
                    }
                }
            }

            // ruler: a tick every step, a label every 5 steps
            int[] steps = new int[] { 10, 50, 100, 500, 1000, 3000, 6000, 30000 };
            int step = steps[steps.Length - 1];
            foreach (int s in steps)
            {
                // Picks the smallest step whose ticks are at least 8 pixels apart; at 0.5 pixels
                // per centisecond, 10 gives 5 pixels and 50 gives 25, so the step is 50 and a
                // label appears every 250 centiseconds.
                if (s * m_PixelsPerCentisecond >= 8)
                {
                    step = s;
                    break;
                }
            }
            using (Pen pen = new Pen(ForeColor))
            using (Brush brush = new SolidBrush(ForeColor))
            {
                g.DrawLine(pen, 0, RulerHeight - 1, endPixel, RulerHeight - 1);
                // Starts at the step multiple at or before the first visible centisecond, so a
                // tick partly left of the control is still drawn.
                for (int cs = m_FirstCentisecond / step * step; cs <= m_TotalCentiseconds; cs += step)
                {
                    int x = Centisecond2Pixel(cs);
                    if (x > Width) break;
                    bool label = (cs / step) % 5 == 0;
                    g.DrawLine(pen, x, label ? 4 : 12, x, RulerHeight - 1);
                    if (label)
                    {
                        // Centiseconds appear in labels only for the steps under one second, 10
                        // and 50.
                        g.DrawString(Time2String(cs, step < 100), Font, brush, x + 2, 0);
                    }
                }
            }
        }

        private static string Time2String(int centisecond, bool withCentiseconds)
        {
            // 6000 centiseconds make a minute; 12345 becomes 2:03, or 2:03.45 with centiseconds.
            string text = (centisecond / 6000) + ":" + (centisecond / 100 % 60).ToString("00");
            return withCentiseconds ? text + "." + (centisecond % 100).ToString("00") : text;
        }
        #endregion
    }
}

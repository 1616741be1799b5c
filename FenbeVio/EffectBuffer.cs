/*
 * Provides the pixel store and color helpers that effects draw into. rgbArrayClass keeps one
 * packed ARGB int per pixel in a flat array and offers pixel setters (direct RGB, hue-only and
 * HSV), bitmap load and store, and a byte export. EffectBufferClass adds timing and a palette:
 * StartEffect fixes the effect's tick range, and each AbsoluteTick assignment recomputes
 * TimeRatio, which every palette lookup uses to pick a point between an entry's start and end
 * colors. Blend and random helpers build on those lookups, and all instances share one static
 * Random.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using LORDotNetShared;

namespace FenbeVio
{
    /// <summary>
    /// Pixel storage in which y counts upward: y = 0 is stored as the last row of the array.
    /// </summary>
    public class rgbArrayClass : IDisposable
    {
        /// <summary>
        /// Empty until InitBuffer runs, so pixel calls before that fail on the index.
        /// </summary>
        int[] rgbValues = new int[0];
        int m_width;
        int m_height;

        /// <summary>
        /// Replaces the array, so earlier pixel contents are discarded and every pixel starts as 0.
        /// </summary>
        public void InitBuffer(int newWidth, int newHeight)
        {
            m_width = newWidth;
            m_height = newHeight;
            rgbValues = new int[NumPixels];
        }

        public void SetRGB(int x, int y, byte newR, byte newG, byte newB)
        {
            // Packs the channels as 0xAARRGGBB with alpha forced to 255, the same layout
            // Color.ToArgb produces.
            SetArgb(x, y, (newR << 16) | (newG << 8) | newB | (255 << 24));
        }

        public void SetHue(int x, int y, double newHue)
        {
            // Only the fractional part is used, so hue 1.25 and -0.75 both become 0.25 before
            // scaling into six sectors.
            double scaledHue = (newHue - Math.Floor(newHue)) * 6;   // hue wraps around: 0..1
            int section= (int)scaledHue;
            double fraction = scaledHue - section;
            byte fractionByte = (byte)(fraction * 256);
            byte fractionByte_c = (byte)(255 - fractionByte);

            byte newR, newG, newB;
            // Each sector ramps one channel while the other two stay fixed. Example: hue 0.25
            // gives scaled 1.5, section 1, fraction 0.5, fractionByte 128, so the pixel is R 127,
            // G 255, B 0; saturation and value are always full.
            switch (section % 6)
            {
                case 0:
                    newR = 255;
                    newG = fractionByte;
                    newB = 0;
                    break;
                case 1:
                    newR = fractionByte_c;
                    newG = 255;
                    newB = 0;
                    break;
                case 2:
                    newR = 0;
                    newG = 255;
                    newB = fractionByte;
                    break;
                case 3:
                    newR = 0;
                    newG = fractionByte_c;
                    newB = 255;
                    break;
                case 4:
                    newR = fractionByte;
                    newG = 0;
                    newB = 255;
                    break;
                default:
                    newR = 255;
                    newG = 0;
                    newB = fractionByte_c;
                    break;
            }
            SetRGB(x, y, newR, newG, newB);
        }

        public void SetHSV(int x, int y, HSVValue hsv)
        {
            SetColor(x, y, ColorUtils.HSV2Color(hsv));
        }

        /// <summary>
        /// The Check variants drop out-of-range points; the plain setters do not check, and an x
        /// past the width lands in a neighboring row instead of failing.
        /// </summary>
        public void CheckThenSetHSV(int x, int y, HSVValue hsv)
        {
            if (x >= 0 && x < this.width && y >= 0 && y < this.height)
            {
                SetHSV(x, y, hsv);
            }
        }

        public void CheckThenSetColor(int x, int y, Color color)
        {
            if (x >= 0 && x < this.width && y >= 0 && y < this.height)
            {
                SetColor(x, y, color);
            }
        }

        public Color GetColor(int x, int y)
        {
            // Row flip: with width 4 and height 3, point (1, 0) reads index (3-0-1)*4+1 = 9.
            int argb = rgbValues[(m_height - y - 1) * m_width + x];
            return Color.FromArgb(argb);
        }

        public void SetArgb(int x, int y, int argb)
        {
            rgbValues[(m_height - y - 1) * m_width + x] = argb;
        }

        public void SetColor(int x, int y, Color color)
        {
            SetArgb(x, y, color.ToArgb());
        }

        public bool IsBlack(int x, int y)
        {
            int argb = rgbValues[(m_height - y - 1) * m_width + x];
            // Masks off the alpha byte, so any pixel whose RGB channels are all zero counts as
            // black whatever its alpha.
            return (argb & 16777215) == 0;      // the & with 24 bits of 1.  If remainder is zero, it was black-ish already.
        }

        public int width { get { return m_width; } }
        public int height { get { return m_height; } }

        public int NumPixels { get { return width * height; } }

        /// <summary>
        /// Straight-line length across the buffer; a 4 by 3 buffer gives 5.
        /// </summary>
        public double DiagLen { get { return Math.Sqrt((double)height * height + width * width); } }

        public void Clear()
        {
            Array.Clear(rgbValues, 0, rgbValues.Length);
        }

        public void LoadBitmap(Bitmap b)
        {
            // A size mismatch returns silently and leaves the buffer unchanged.
            if (m_width != b.Width || m_height != b.Height) return;

            // The bitmap's first scan line is copied to array index 0, which this class addresses
            // as y = height-1.
            BitmapData bData = b.LockBits(new Rectangle(0, 0, m_width, m_height), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
            Marshal.Copy(bData.Scan0, rgbValues, 0, NumPixels);
            b.UnlockBits(bData);

        }

        public void SetBitmap(Bitmap b)
        {
            if (m_width != b.Width || m_height != b.Height) return;

            BitmapData bData = b.LockBits(new Rectangle(0, 0, m_width, m_height), ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);
            Marshal.Copy(rgbValues, 0, bData.Scan0, NumPixels);
            b.UnlockBits(bData);

        }

        /// <summary>
        /// Each pixel becomes four bytes in memory order; FlipY reverses the row order while
        /// copying.
        /// </summary>
        public byte[] GetBytes(bool FlipY)
        {
            byte[] bytes = new byte[rgbValues.Length * 4];

            if (FlipY)
            {
                int rowLen = (m_width * 4);
                for (int r = 0; r < m_height; r++)
                    System.Buffer.BlockCopy(rgbValues, (r) * rowLen, bytes, (m_height - r - 1) * rowLen, rowLen);
            }
            else
            {
                System.Buffer.BlockCopy(rgbValues, 0, bytes, 0, bytes.Length);
            }
            return bytes;
        }

        public void LoadBitmapOffset(Bitmap b, int dx, int dy)
        {
            // Same size and no offset take the bulk copy path; otherwise pixels are copied one at
            // a time with GetPixel.
            if (dx == 0 && dy == 0 && m_width == b.Width && m_height == b.Height)
            {
                LoadBitmap(b);
                return;
            }
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    int bx = x - dx;
                    int by = y - dy;
                    // Destination pixels whose source falls outside the bitmap keep their previous
                    // color. Example: dx = 2 fills buffer column 2 from bitmap column 0 and leaves
                    // columns 0 and 1 untouched.
                    if (bx >= 0 && bx < b.Width && by >= 0 && by < b.Height)
                        SetColor(x, height - y - 1, b.GetPixel(bx, by));
                }
            }
        }

        public void Dispose()
        {
            // After this, any pixel access or Clear throws because the array is gone.
            rgbValues = null;
        }

    }   // End rgbArrayClass class

    /// <summary>
    /// Adds effect timing and a palette on top of the pixel store.
    /// </summary>
    public class EffectBufferClass : rgbArrayClass
    {
        // Information about the editor and effect settings supplied by the Pixel Editor

        protected static Random random = new Random();      // need a consistent semi-random number generator

        /// <summary>
        /// Tick values fixed by StartEffect and AbsoluteTick; m_TimeRatio is cached and changes
        /// only when AbsoluteTick is assigned.
        /// </summary>
        long m_AbsoluteTick;
        long m_StartTick;
        long m_EndTick;
        double m_TimeRatio;

        PaletteClass m_palette = new PaletteClass();

        public EffectBufferClass()
        {
        }
        public EffectBufferClass(int newWidth, int newHeight)
        {
            InitBuffer(newWidth, newHeight);
        }

        // Returns total ticks since the start of the effect
        public long EffectTick
        {
            get { return m_AbsoluteTick - m_StartTick; }
        }

        // Returns intended total ticks for the effect 
        public long ExpectedTicks
        {
            get { return m_EndTick - m_StartTick; }
        }

        // Read only: returns StartTick value.
        public long StartTick
        {
            get { return m_StartTick; }
        }

        // AbsoluteTick is set by the Pixel Editor computer for each tick
        public long AbsoluteTick
        {
            get { return m_AbsoluteTick; }
            set
            {
                m_AbsoluteTick = value;
                long expectedTicks = ExpectedTicks;
                // Call StartEffect first, since the ratio is computed only here. Example: start
                // 100, end 300, absolute 150 give 50/200 = 0.25; values past the end clamp to 1, a
                // zero-length range gives 0, and an absolute tick before the start but not
                // negative yields a negative ratio.
                m_TimeRatio = expectedTicks <= 0 || m_AbsoluteTick < 0 ? (double)0 : Math.Min((double)1, (double)EffectTick / expectedTicks);
            }
        }

        /// <summary>
        /// Changing the range does not recompute TimeRatio; the next AbsoluteTick assignment does.
        /// </summary>
        public void StartEffect(long startTick, long endTick)
        {
            m_StartTick = startTick;
            m_EndTick = endTick;
        }

        public int ColorCount
        {
            get { return m_palette.ActiveColorCount; }
        }

        public void ClearPalette()
        {
            m_palette.Clear();
        }

        public bool StartEndColors
        {
            get { return m_palette.StartEndColors; }
            set { m_palette.StartEndColors = value; }
        }

        public void AddPaletteEntry(Color newStartColor, Color newEndColor, bool active)
        {
            m_palette.AddEntry(newStartColor, newEndColor, active);
        }

        public double TimeRatio
        {
            get { return m_TimeRatio; }
        }

        public Color GetColor(int idx)
        {
            // An overload of the inherited GetColor(x, y): here one argument selects a palette
            // entry, evaluated at the current TimeRatio.
            return m_palette.GetColor(idx, m_TimeRatio);
        }

        public HSVValue GetHSV(int idx)
        {
            return ColorUtils.Color2HSV(GetColor(idx));
        }

        public Color GetMultiColorBlend(double n, bool circular)      //n=0 to 1
        {
            int count = ColorCount;
            // With zero or one active color there is nothing to blend, and entry 0 is returned.
            if (count <= 1) return GetColor(0);

            // Clamping keeps index1 below count, so n = 1 in circular mode cannot select an entry
            // past the end.
            if (n >= 1) n = 0.99999;
            if (n < 0) n = 0;
            // Non-circular spreads n over count-1 gaps and ends at the last color; circular uses
            // count gaps and wraps back to the first. Example with 3 colors: n 0.5 non-circular
            // gives scaled 1.0, exactly color 1; n 0.9 circular gives 2.7, a 70% blend from color
            // 2 toward color 0.
            double scaled = n * (count - (circular ? 0 : 1));
            int index1 = (int)scaled;
            Color c1 = GetColor(index1);
            Color c2 = GetColor((index1 + 1) % count);
            double c2ratio = scaled - index1;
            return ColorUtils.Get2ColorBlend(c1, c2, c2ratio);
        }

        public void SetColorBlend(int x, int y, double n, bool circular = false)
        {
            SetColor(x, y, GetMultiColorBlend(n, circular));
        }

        // returns a random number within the bounds supplied (regardless of order)
        public double RandomRange(double num1, double num2)
        {
            double maxV, minV;
            if (num1 < num2)
            {
                minV = num1;
                maxV = num2;
            }
            else
            {
                minV = num2;
                maxV = num1;
            }
            // The bounds can come in either order; the result lies from the smaller value up to,
            // but not including, the larger.
            return (random.NextDouble() * (maxV - minV)) + minV;
        }

        public HSVValue GetRandomHue()
        {
            HSVValue hsv;
            
            hsv.hue = random.NextDouble();
            hsv.saturation = 1;
            hsv.value = 1;

            return hsv;
        }

        public HSVValue GetColorInRange(HSVValue hsv1, HSVValue hsv2)
        {
            HSVValue hsv;

            hsv.hue = RandomRange(hsv1.hue, hsv2.hue);
            hsv.saturation = RandomRange(hsv1.saturation, hsv2.saturation);
            // Value is fixed at full brightness; only hue and saturation come from the two inputs.
            hsv.value = 1;

            return hsv;
        }

        public string Palette2String()
        {
            return m_palette.Palette2String();
        }

        public void String2Palette(string paletteString)
        {
            m_palette.String2Palette(paletteString);
        }

        public bool GetPaletteEntry(int idx, out Color startColor, out Color endColor, out bool active)
        {
            return m_palette.GetEntry(idx, out startColor, out endColor, out active);
        }


    }   // End EffectBufferClass class
}

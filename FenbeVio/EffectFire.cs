/*
 * Simulates rising flames: each frame seeds row 0 with random heat, computes every higher row from
 * the row below, and maps each heat value through a shared 200-entry palette, optionally
 * hue-shifted. The static constructor builds that palette once for all instances: 100 entries of
 * red rising from black to full brightness, then 100 at full brightness with hue stepping from red
 * toward yellow. FireBuffer holds heat per pixel and is reallocated when the buffer size changes;
 * every row is rewritten each frame, so nothing carries over. Dispose drops the array.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;

using LORDotNetShared;

namespace FenbeVio
{   
    sealed class EffectFire : EffectBaseLOR
    {
        [IntRange(10,100)]
        public int e_Height { get; set; }
        [IntRange(0, 100)]
        public int e_Hue_Shift { get; set; }

        private int[,] FireBuffer;
        private static List<Color> FirePalette;
        static EffectFire()
        {
            FirePalette = new List<Color>();
            HSVValue hsvTemp;
            hsvTemp.hue = 0;
            hsvTemp.saturation = 1;
            for (int i = 0; i < 100; i++)
            {
                hsvTemp.value = i / 100.0;
                FirePalette.Add(ColorUtils.HSV2Color(hsvTemp));
            }
            hsvTemp.value = 1;
            for (int i = 0; i < 100; i++)
            {
                FirePalette.Add(ColorUtils.HSV2Color(hsvTemp));
                hsvTemp.hue += 0.00166666;
            }
        }

        public override string Parms2String()
        {
            return e_Height.ToString() + parmsep
                + e_Hue_Shift.ToString();
        }

        public override void String2Parms(string parmString)
        {
            ResetParms();
            string[] p = parmString.Split(parmsepch);

            if (p.Length > 0)
                e_Height = Convert.ToInt32(p[0]);
            if (p.Length > 1)
                e_Hue_Shift = Convert.ToInt32(p[1]);
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            string sTemp;
            switch (programNameVersion)
            {
                case ImportXlights3:
                    if (dicParms.TryGetValue("SLIDER_Fire_Height", out sTemp))
                        e_Height = Convert.ToInt32(sTemp);
                    if (dicParms.TryGetValue("SLIDER_Fire_HueShift", out sTemp))
                        e_Hue_Shift = Convert.ToInt32(sTemp);
                    break;
            }
        }

        public override void ResetParms()
        {
            e_Height = 50;
            e_Hue_Shift = 0;
        }

        /// <summary>
        /// Nothing to reset because each Render recomputes every cell from a freshly seeded first
        /// row.
        /// </summary>
        public override void ResetState(bool newEffect)
        {
        }

        public override void Render()
        {
            int height = buffer.height;
            int width = buffer.width;

            if (height <= 0)
                return;

            // Upper bounds are one less than the dimensions, so any size change forces a new
            // array.
            if (FireBuffer == null ||
                FireBuffer.GetUpperBound(0) != width - 1 ||
                FireBuffer.GetUpperBound(1) != height - 1)
            {
                FireBuffer = new int[width, height];
                Trace.WriteLine("Allocating new fire buffer of size " + width + " x " + height);
            }

            int x;
            for (x = 0; x < width; x++)
            {
                // Even columns get heat 190..199 and odd columns 100..149; the alternation makes
                // the base flicker unevenly.
                FireBuffer[x, 0] = (x % 2 == 0) ?
                        190 + random.Next(10) : 100 + random.Next(50);
            }

            int y;
            // Per-row cooling step, evaluated left to right in integer math: height 20 and
            // e_Height 50 give 25500/20/50 = 25, so lower e_Height or fewer rows cool faster; the
            // earlier height check and e_Height's 10..100 range keep the divisors nonzero.
            int delta = 255 * 100 / height / e_Height;
            for (y = 1; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    // Off-edge neighbours are marked -1 and skipped; the cell directly below is
                    // read twice, so it counts double in the average.
                    int y1x1 = x > 0 ? FireBuffer[x - 1, y - 1] : -1;
                    int y1x2 = x + 1 < width ? FireBuffer[x + 1, y - 1] : -1;
                    int y1x3 = FireBuffer[x, y - 1];
                    int y1x4 = FireBuffer[x, y - 1];

                    int count = 0;
                    int sum = 0;
                    if (y1x1 >= 0) { sum += y1x1; ++count; }
                    if (y1x2 >= 0) { sum += y1x2; ++count; }
                    if (y1x3 >= 0) { sum += y1x3; ++count; }
                    if (y1x4 >= 0) { sum += y1x4; ++count; }
                    int average = count > 0 ? sum / count : 0;

                    // A zero average stays zero, so once a column goes cold every row above it
                    // stays cold.
                    if (average > 0)
                    {
                        // 20% of cells heat by delta and 80% cool by it, then the value is clamped
                        // to 0..199, the palette index range.
                        average += (random.Next(100) < 20) ? delta : -delta;

                        if (average < 0)
                            average = 0;
                        if (average >= FirePalette.Count)
                            average = FirePalette.Count - 1;
                    }

                    FireBuffer[x, y] = average;
                }
            }

            for (y = 0; y < height; y++)
            {
                for (x = 0; x < width; x++)
                {
                    // Row 0 never exceeds 199 and later rows are clamped, so every value indexes
                    // the palette.
                    Color c = FirePalette[FireBuffer[x, y]];

                    if (e_Hue_Shift > 0)
                    {
                        HSVValue hsv_temp = ColorUtils.Color2HSV(c);
                        // The shift is a percentage of the hue circle, wrapped back below 1.0.
                        hsv_temp.hue += e_Hue_Shift / 100.0;
                        if (hsv_temp.hue >= 1.0)
                            hsv_temp.hue -= 1.0;
                        c = ColorUtils.HSV2Color(hsv_temp);
                    }

                    buffer.SetColor(x, y, c);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.FireBuffer = null;
            }

            base.Dispose(disposing);
        }
    }
}

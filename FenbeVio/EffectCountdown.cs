/*
 * Renders a whole number of seconds counting down toward zero, centred in the buffer with an
 * optional vertical offset. Parameters round-trip through Parms2String and String2Parms as
 * separator-joined text, with the font name URI-escaped before joining; ImportParms reads two keys
 * for the ImportXlights3 version. Render records the effect tick when the configured count first
 * appears or changes and derives the remaining seconds from ticks elapsed since then, so
 * ResetState(true) restarts the count by forgetting the remembered value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace FenbeVio
{
    sealed class EffectCountdown : EffectBaseLOR
    {
        public decimal e_Seconds_To_Count { get; set; }
        public string e_Font_Name { get; set; }
        [IntRange(0, 100)]
        public int e_Font_Size { get; set; }
        [IntRange(-50, 50)]
        public int e_Position_Offset { get; set; }

        /// <summary>
        /// Starts at -1 so the first Render with any other count records a start tick.
        /// </summary>
        private decimal last_Seconds_To_Count = -1;
        private long countdown_start_ticks;

        public override string Parms2String()
        {
            return e_Seconds_To_Count.ToString() + parmsep
                + Uri.EscapeDataString(e_Font_Name) + parmsep
                + e_Font_Size.ToString() + parmsep
                + e_Position_Offset.ToString();
        }

        public override void String2Parms(string parmString)
        {
            // Defaults are set first so a string with fewer fields keeps them, e.g. "10" leaves
            // font Arial, size 75, offset 0.
            ResetParms();
            string[] p = parmString.Split(parmsepch);
            if (p.Length > 0)
                e_Seconds_To_Count = Convert.ToDecimal(p[0]);
            if (p.Length > 1)
                e_Font_Name = Uri.UnescapeDataString(p[1]);
            if (p.Length > 2)
                e_Font_Size = Convert.ToInt32(p[2]);
            if (p.Length > 3)
                e_Position_Offset = Convert.ToInt32(p[3]);
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            switch (programNameVersion)
            {
                case ImportXlights3:
                    string sTemp;
                    if (dicParms.TryGetValue("TEXTCTRL_Text_Line1", out sTemp))
                        e_Seconds_To_Count = Convert.ToDecimal(sTemp);
                    if (dicParms.TryGetValue("SLIDER_Text_Position1", out sTemp))
                        e_Position_Offset = Convert.ToInt32(sTemp) - 50;
                    break;
            }
        }

        public override void ResetParms()
        {
            e_Seconds_To_Count = 0;
            e_Font_Name = "Arial";
            e_Font_Size = 75;
            e_Position_Offset = 0;
        }

        public override void ResetState(bool newEffect)
        {
            if (newEffect)
                last_Seconds_To_Count = -1;
        }

        public override void Render()
        {
            // A zero count shows nothing and does not touch the remembered count.
            if (e_Seconds_To_Count == 0)
            {
                buffer.Clear();
                return;
            }

            if (e_Seconds_To_Count != last_Seconds_To_Count)
            {
                countdown_start_ticks = buffer.EffectTick;
                last_Seconds_To_Count = e_Seconds_To_Count;
            }

            int ticksPerSec = 1000 / TimerMilliseconds;
            // Fractional seconds are truncated before converting to ticks.
            int timeLeft = (int)e_Seconds_To_Count * ticksPerSec
                - (int)(buffer.EffectTick - countdown_start_ticks);
            // Rounds up so the display changes at whole-second boundaries: with 20 ticks per
            // second, a 10 second count and 5 elapsed ticks, timeLeft is 195 and (195+19)/20 gives
            // 10; past the end the result is clamped to 0.
            int seconds = Math.Max(0, (timeLeft + ticksPerSec - 1) / ticksPerSec);

            string sCount = seconds.ToString();

            // Font size is a percentage of buffer height in pixels, never below 7: size 75 on a
            // 32-row buffer gives 24.
            using (Font fnt = new Font(e_Font_Name,
                Math.Max(7, e_Font_Size * buffer.height / 100), GraphicsUnit.Pixel))
            {
                using (Bitmap bm = new Bitmap(buffer.width, buffer.height, System.Drawing.Imaging.PixelFormat.Format32bppRgb))
                {
                    using (Graphics gTemp = Graphics.FromImage(bm))
                    {
                        using (SolidBrush br = new SolidBrush(buffer.GetColor(0)))
                        {
                            // Draws glyphs without antialiasing so each pixel is either text
                            // colour or background.
                            gTemp.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                            SizeF mySize = gTemp.MeasureString(sCount, fnt);
                            // The offset is a percentage of height added to the centred position:
                            // offset 10 on a 50-row buffer moves the text 5 pixels.
                            gTemp.DrawString(sCount, fnt, br,
                                (buffer.width - mySize.Width) / 2,
                                (buffer.height - mySize.Height) / 2
                                + buffer.height * e_Position_Offset / 100);
                        }
                        buffer.LoadBitmap(bm);
                    }
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using FenbeVio;

namespace ZenteTro
{
    /// <summary>
    /// Two effect layers (MixLeft, MixRight) on buffers the size of a prop or group, mixed into one result
    /// by MixType and MixPercent, then sparkle and the brightness mode.
    /// </summary>
    public class rgbEffectsMixClass : IPropPlayback
    {
        //separates the two layer strings and the mix settings in an effect string; layer strings never hold it (free text is escaped)
        private const char sectionsep = '#';
        private const char mixsep = ',';

        private readonly rgbArrayClass m_result = new rgbArrayClass();
        private readonly SparkleClass m_sparkle = new SparkleClass();
        private IPropOrGroup m_PropOrGroup;
        private long m_startTick;
        private long m_endTick;
        private long m_tick = -1;

        public rgbEffectsMixClass()
            : this(null)
        {
        }

        public rgbEffectsMixClass(IPropOrGroup prop)
        {
            // One generator per layer, indexed by (int)MixChannel.MixLeft and MixRight.
            EffectGenerators = new rgbEffectsClass[] { new rgbEffectsClass(new EffectBufferClass()), new rgbEffectsClass(new EffectBufferClass()) };
            PropOrGroup = prop;
        }

        /// <summary>Setting it sizes the buffers to the prop or group</summary>
        public IPropOrGroup PropOrGroup
        {
            get { return m_PropOrGroup; }
            set
            {
                m_PropOrGroup = value;
                // At least 1 x 1, even with no prop or a zero size, so the buffers always have a
                // pixel.
                int width = (value != null) ? Math.Max(1, value.BufferWi) : 1;
                int height = (value != null) ? Math.Max(1, value.BufferHt) : 1;
                foreach (rgbEffectsClass generator in EffectGenerators)
                {
                    generator.buffer.InitBuffer(width, height);
                }
                m_result.InitBuffer(width, height);
                m_sparkle.InitBuffer(width, height);
                // New buffers start playback again at the start tick.
                Restart();
            }
        }

        public rgbEffectsClass[] EffectGenerators { get; private set; }

        public MixType MixType { get; set; }
        /// <summary>0..100: how far the mix leans to the right layer</summary>
        public int MixPercent { get; set; }
        /// <summary>0 (none) .. 100 (most)</summary>
        public int Sparkle { get; set; }
        public MixBrightnessMode BrightnessMode { get; set; }
        /// <summary>0..20: brightness in tenths (10 = unchanged), or the strobe / fade speed</summary>
        public int BrightnessModeValue { get; set; }

        /// <summary>
        /// For ticks 100 to 110 this is 10, though DoTick(-1) renders 11 frames, 100 through 110.
        /// </summary>
        public long expectedTicks
        {
            get { return m_endTick - m_startTick; }
        }

        public int RecommendedThumbnailFrame
        {
            // The later of the two layers' recommended frames.
            get { return EffectGenerators.Max(generator => generator.CurrentEffectObj.RecommendedThumbnailFrame); }
        }

        public bool IsNone()
        {
            return EffectGenerators.All(generator => generator.IsNone());
        }

        public void EffectNone()
        {
            foreach (rgbEffectsClass generator in EffectGenerators)
            {
                generator.StartEffect("none", 0, 0);
            }
        }

        public string ShortName()
        {
            string[] names = EffectGenerators.Where(generator => !generator.IsNone()).Select(generator => generator.CurrentEffectName).ToArray();
            return (names.Length > 0) ? string.Join(" + ", names) : "none";
        }

        public void SwapEffects()
        {
            string left = EffectGenerators[(int)MixChannel.MixLeft].Parms2String();
            string right = EffectGenerators[(int)MixChannel.MixRight].Parms2String();
            // Each layer keeps the mix's tick range.
            EffectGenerators[(int)MixChannel.MixLeft].String2Parms(right, m_startTick, m_endTick);
            EffectGenerators[(int)MixChannel.MixRight].String2Parms(left, m_startTick, m_endTick);
        }

        public void Restart()
        {
            foreach (rgbEffectsClass generator in EffectGenerators)
            {
                generator.Restart();
            }
            // One before the start, so the next DoTick(-1) renders the start tick.
            m_tick = m_startTick - 1;
        }

        #region Rendering

        /// <summary>
        /// Renders both layers at actualtick and mixes them; actualtick -1 plays on from the last tick,
        /// starting again after the end of the effect.
        /// </summary>
        public void DoTick(int actualtick = -1)
        {
            // An explicit tick is rendered as given, even outside the range, and never restarts
            // playback.
            if (actualtick >= 0)
            {
                m_tick = actualtick;
            }
            else if (expectedTicks > 0 && m_tick >= m_endTick)
            {
                Restart();
                m_tick++;
            }
            else
            {
                m_tick++;
            }

            foreach (rgbEffectsClass generator in EffectGenerators)
            {
                generator.Render(m_tick);
            }

            EffectBufferClass left = EffectGenerators[(int)MixChannel.MixLeft].buffer;
            EffectBufferClass right = EffectGenerators[(int)MixChannel.MixRight].buffer;
            // Per pixel the order is mix, then sparkle, then brightness, so dimming and strobe
            // also act on sparkles. Both layers and the result share one size, set together in
            // PropOrGroup.
            for (int x = 0; x < m_result.width; x++)
            {
                for (int y = 0; y < m_result.height; y++)
                {
                    Color c = MixPixel(left, right, x, y);
                    c = SparklePixel(c, x, y);
                    m_result.SetColor(x, y, ApplyBrightness(c));
                }
            }
        }

        public Color GetMixedColor(MixChannel mixIdx, int x, int y)
        {
            switch (mixIdx)
            {
                case MixChannel.MixLeft:
                case MixChannel.MixRight:
                    return EffectGenerators[(int)mixIdx].buffer.GetColor(x, y);
                // Any other channel gives the mixed result.
                default:
                    return m_result.GetColor(x, y);
            }
        }

        private Color MixPixel(EffectBufferClass left, EffectBufferClass right, int x, int y)
        {
            Color l = left.GetColor(x, y);
            Color r = right.GetColor(x, y);
            // MixPercent 25 gives f 0.25.
            double f = MixPercent / 100.0;
            switch (MixType)
            {
                case MixType.Left:
                    // With f 0.25 the pixel is three quarters left and a quarter right; at 100
                    // only the right layer shows.
                    return Weighted(l, 1 - f, r, f);
                case MixType.Right:
                    // The same with the layers swapped: at 0 only the right layer shows.
                    return Weighted(r, 1 - f, l, f);
                // With f 0.25 the left layer weighs 1 and the right 0.5; at 50 both weigh 1, and
                // Weighted caps the sum at 255.
                case MixType.Sum:
                    //each layer at full strength until the slider passes the middle towards the other
                    return Weighted(l, Math.Min(1, 2 * (1 - f)), r, Math.Min(1, 2 * f));
                // Blend, EdgeOnly and EdgeBlend ignore MixPercent.
                case MixType.Blend:
                    return Weighted(l, 0.5, r, 0.5);
                // Per channel this is l * (r + (255 - r) * f) / 255: with r 0 and f 0.5 the left
                // channel is halved; at f 1 the left layer shows unchanged.
                case MixType.Multiply:
                    //the right layer masks the left one, less so as the slider moves right
                    return Color.FromArgb((int)(l.R * (r.R + (255 - r.R) * f) / 255),
                                          (int)(l.G * (r.G + (255 - r.G) * f) / 255),
                                          (int)(l.B * (r.B + (255 - r.B) * f) / 255));
                case MixType.EdgeOnly:
                    //the outline of the left layer over the right layer
                    return IsLeftEdge(left, x, y) ? l : r;
                case MixType.EdgeBlend:
                    //the left layer over the right layer, its outline half blended with the right
                    if (IsLeftEdge(left, x, y))
                    {
                        return Weighted(l, 0.5, r, 0.5);
                    }
                    // Off the outline, unlit left pixels show the right layer.
                    return left.IsBlack(x, y) ? r : l;
            }
            return l;
        }

        /// <summary>A lit pixel of the left layer beside an unlit one</summary>
        private static bool IsLeftEdge(EffectBufferClass left, int x, int y)
        {
            if (left.IsBlack(x, y))
            {
                return false;
            }
            // Only neighbours inside the buffer count, so a left layer lit up to the border has no
            // outline there.
            return (x > 0 && left.IsBlack(x - 1, y)) || (x < left.width - 1 && left.IsBlack(x + 1, y)) ||
                   (y > 0 && left.IsBlack(x, y - 1)) || (y < left.height - 1 && left.IsBlack(x, y + 1));
        }

        private static Color Weighted(Color a, double wa, Color b, double wb)
        {
            // Capped because the weights can add up to 2 (Sum at 50) and brightness can reach 2.0.
            return Color.FromArgb(Math.Min(255, (int)(a.R * wa + b.R * wb)),
                                  Math.Min(255, (int)(a.G * wa + b.G * wb)),
                                  Math.Min(255, (int)(a.B * wa + b.B * wb)));
        }

        private Color SparklePixel(Color c, int x, int y)
        {
            // Unlit pixels never sparkle, so sparkles appear only on lit parts of the mix.
            if (Sparkle <= 0 || (c.R == 0 && c.G == 0 && c.B == 0))
            {
                return c;
            }
            //as xLights: a sparkle runs through grey to white and back every (210 - 2 * Sparkle) ticks
            switch (m_sparkle.FetchAndIncr(x, y) % (210 - 2 * Sparkle))
            {
                case 2:
                case 6:
                    return Color.FromArgb(0x88, 0x88, 0x88);
                case 3:
                case 5:
                    return Color.FromArgb(0xBB, 0xBB, 0xBB);
                case 4:
                    return Color.White;
            }
            return c;
        }

        private Color ApplyBrightness(Color c)
        {
            long t = m_tick - m_startTick;
            // BrightnessModeValue 20 gives 1 tick and 0 gives 21; within 0..20 this is never zero.
            int halfPeriod = 21 - BrightnessModeValue;
            switch (BrightnessMode)
            {
                case MixBrightnessMode.Brightness:
                    // A value of 5 halves each channel; 20 doubles it, up to 255.
                    return Weighted(c, BrightnessModeValue / 10.0, Color.Black, 0);
                // A halfPeriod of 1 alternates every tick.
                case MixBrightnessMode.StrobeSpeed:
                    //on for halfPeriod ticks, off for halfPeriod ticks
                    return ((t / halfPeriod) % 2 == 0) ? c : Color.Black;
                case MixBrightnessMode.FadeSpeed:
                    //full at the start of each period of 2 * halfPeriod ticks, dark in its middle
                    return Weighted(c, Math.Abs((t % (2 * halfPeriod)) - halfPeriod) / (double)halfPeriod, Color.Black, 0);
            }
            return c;
        }

        #endregion

        #region Effect Parms

        /// <summary>left layer # right layer # MixType,MixPercent,Sparkle,BrightnessMode,BrightnessModeValue</summary>
        public string Parms2String()
        {
            // The mix section looks like "Blend,50,0,Brightness,10"; enum values are written by
            // name and read back with Enum.Parse.
            return EffectGenerators[(int)MixChannel.MixLeft].Parms2String() + sectionsep +
                   EffectGenerators[(int)MixChannel.MixRight].Parms2String() + sectionsep +
                   string.Join(mixsep.ToString(), MixType, MixPercent, Sparkle, BrightnessMode, BrightnessModeValue);
        }

        public void String2Parms(string parmString, long startTick, long endTick)
        {
            m_startTick = startTick;
            m_endTick = endTick;
            // One before the start, so the first DoTick(-1) renders startTick.
            m_tick = startTick - 1;
            // For null or empty, both layers become none and the mix settings keep their values.
            if (string.IsNullOrEmpty(parmString))
            {
                EffectNone();
                return;
            }

            // Fewer than three sections throw IndexOutOfRangeException; a bad number or enum name
            // in the mix section throws too.
            string[] sections = parmString.Split(sectionsep);
            EffectGenerators[(int)MixChannel.MixLeft].String2Parms(sections[0], startTick, endTick);
            EffectGenerators[(int)MixChannel.MixRight].String2Parms(sections[1], startTick, endTick);

            string[] mix = sections[2].Split(mixsep);
            MixType = (MixType)Enum.Parse(typeof(MixType), mix[0]);
            MixPercent = Convert.ToInt32(mix[1]);
            Sparkle = Convert.ToInt32(mix[2]);
            BrightnessMode = (MixBrightnessMode)Enum.Parse(typeof(MixBrightnessMode), mix[3]);
            BrightnessModeValue = Convert.ToInt32(mix[4]);
        }

        /// <summary>
        /// Loads the fields of an xLights 3 effect: effect 1, effect 2, mix method, then key=value settings:
        /// E1_/E2_ keys belong to the effects, ID_SLIDER_SparkleFrequency and ID_SLIDER_EffectLayerMix to the mix
        /// </summary>
        public void LoadXlights3Parms(string[] parms)
        {
            Dictionary<string, string>[] dicParms = { new Dictionary<string, string>(), new Dictionary<string, string>() };
            // Fields 0 to 2 are positional; the key=value settings start at 3.
            for (int i = 3; i < parms.Length; i++)
            {
                // Splits at the first '=' only, so a value may hold '='; fields with no '=' are
                // skipped.
                string[] keyValue = parms[i].Split(new char[] { '=' }, 2);
                if (keyValue.Length < 2)
                {
                    continue;
                }
                string key = keyValue[0];
                string value = keyValue[1];
                if (key.StartsWith("E1_"))
                {
                    // The E1_/E2_ prefix is dropped; a repeated key keeps its last value.
                    dicParms[0][key.Substring(3)] = value;
                }
                else if (key.StartsWith("E2_"))
                {
                    dicParms[1][key.Substring(3)] = value;
                }
                else if (key == "ID_SLIDER_SparkleFrequency")
                {
                    //xLights: 10 (most) .. 200 (none)
                    int freq = Convert.ToInt32(value);
                    // freq 10 gives 100, 110 gives 50, and 200 or more gives 0.
                    Sparkle = (freq < 200) ? (210 - freq) / 2 : 0;
                }
                else if (key == "ID_SLIDER_EffectLayerMix")
                {
                    MixPercent = Convert.ToInt32(value);
                }
            }

            // Fewer than three fields throw IndexOutOfRangeException.
            EffectGenerators[(int)MixChannel.MixLeft].LoadXlights3Parms(parms[0], dicParms[0]);
            EffectGenerators[(int)MixChannel.MixRight].LoadXlights3Parms(parms[1], dicParms[1]);

            // Both unmask variants map to Multiply; any other method, such as "Effect 1", gives
            // Left.
            switch (parms[2])
            {
                case "Effect 2":
                    MixType = MixType.Right;
                    break;
                case "Average":
                    MixType = MixType.Blend;
                    break;
                case "Layered":
                    MixType = MixType.EdgeBlend;
                    break;
                case "1 is Unmask":
                case "2 is Unmask":
                    MixType = MixType.Multiply;
                    break;
                default:
                    MixType = MixType.Left;
                    break;
            }
        }

        #endregion
    }
}

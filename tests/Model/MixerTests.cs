/*
 * Tests of the two-layer effect mixer on a 20-node line prop. Each effect string has the form
 * "left#right#mixType,percent,sparkle,brightnessMode,value", and String2Parms takes it with a
 * start and an expected tick count. The tests check that every mix type gives a different row,
 * that brightness modes change the output, that strings round-trip and layers swap, and that an
 * imported field list becomes two generators and their mix settings.
 */
using System;
using System.Drawing;
using System.Linq;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.Model
{
    public class MixerTests
    {
        //left: red and black bars across the prop; right: blue everywhere
        private const string LeftBars = "bars:FFFF0000,FFFF0000,1;FF000000,FF000000,1;0:left|1|False|False|0";
        /// <summary>
        /// A color wash whose palette has one blue entry, so every node is blue.
        /// </summary>
        private const string RightBlue = "colorwash:FF0000FF,FF0000FF,1;0:full|full";

        private static rgbEffectsMixClass LineMixer()
        {
            PropClass prop = new PropClass { Name = "Line", NodesPerString = 20 };
            // Init builds the prop's nodes before the mixer renders; a single string of 20 nodes
            // gives a buffer 20 wide, read at y = 0.
            prop.Init();
            return new rgbEffectsMixClass(prop);
        }

        private static int[] Row(rgbEffectsMixClass mixer, MixChannel channel)
        {
            return Enumerable.Range(0, 20).Select(x => mixer.GetMixedColor(channel, x, 0).ToArgb()).ToArray();
        }

        [Fact]
        public void EachMixTypeMixesTheSameLayersDifferently()
        {
            rgbEffectsMixClass mixer = LineMixer();
            // The same mixer is reparsed for each MixType, and DoTick(0) renders frame 0 before
            // the row is read.
            string[] results = Enum.GetValues(typeof(MixType)).Cast<MixType>().Select(mixType =>
            {
                mixer.String2Parms(LeftBars + "#" + RightBlue + "#" + mixType + ",30,0,Normal,0", 0, 100);
                mixer.DoTick(0);
                return string.Join(" ", Row(mixer, MixChannel.MixResult));
            }).ToArray();

            // Seven distinct rows are expected, so adding a mix type that repeats none of them
            // breaks this count.
            Assert.Equal(7, results.Distinct().Count());
            // The layers are read after the loop and do not depend on the mix type.
            int[] left = Row(mixer, MixChannel.MixLeft);
            Assert.Contains(Color.Red.ToArgb(), left);
            Assert.Contains(Color.Black.ToArgb(), left);
            Assert.All(Row(mixer, MixChannel.MixRight), argb => Assert.Equal(Color.Blue.ToArgb(), argb));
            //Left at 30 %: 70 % of the left layer and 30 % of the right
            mixer.String2Parms(LeftBars + "#" + RightBlue + "#Left,30,0,Normal,0", 0, 100);
            mixer.DoTick(0);
            int red = Array.IndexOf(left, Color.Red.ToArgb());
            // 70 % of red's 255 is 178.5 and 30 % of blue's 255 is 76.5; both are truncated to 178
            // and 76.
            Assert.Equal(Color.FromArgb(178, 0, 76), mixer.GetMixedColor(MixChannel.MixResult, red, 0));
        }

        [Theory]
        [InlineData("Brightness,5", 0, 127)]
        [InlineData("StrobeSpeed,19", 1, 255)]
        [InlineData("FadeSpeed,19", 1, 127)]
        public void BrightnessModeChangesTheResult(string mode, int tick, int expectedBlue)
        {
            rgbEffectsMixClass mixer = LineMixer();
            // Both layers are blue and Left at 0 shows the left layer alone, so only the
            // brightness mode can change blue: Brightness 5 halves it at tick 0, StrobeSpeed 19
            // gives full at tick 1, FadeSpeed 19 gives half.
            mixer.String2Parms(RightBlue + "#" + RightBlue + "#Left,0,0," + mode, 0, 100);
            mixer.DoTick(tick);
            Assert.Equal(expectedBlue, mixer.GetMixedColor(MixChannel.MixResult, 0, 0).B);
        }

        [Fact]
        public void EffectStringSurvivesParms2StringAndSwaps()
        {
            rgbEffectsMixClass mixer = LineMixer();
            // After the two layers: MixType EdgeBlend, MixPercent 40, Sparkle 25, BrightnessMode
            // StrobeSpeed, value 7.
            string effect = LeftBars + "#" + RightBlue + "#EdgeBlend,40,25,StrobeSpeed,7";
            mixer.String2Parms(effect, 0, 50);

            rgbEffectsMixClass copy = LineMixer();
            // The copy parses the mixer's own output; expectedTicks comes back as 50 from the
            // third argument of String2Parms.
            copy.String2Parms(mixer.Parms2String(), 0, 50);
            Assert.Equal(mixer.Parms2String(), copy.Parms2String());
            Assert.Equal(new object[] { MixType.EdgeBlend, 40, 25, MixBrightnessMode.StrobeSpeed, 7, 50L },
                         new object[] { copy.MixType, copy.MixPercent, copy.Sparkle, copy.BrightnessMode, copy.BrightnessModeValue, copy.expectedTicks });
            Assert.Equal("bars + colorwash", copy.ShortName());

            copy.SwapEffects();
            Assert.Equal("colorwash + bars", copy.ShortName());
            // After the swap, the copy's second generator serializes the same as the mixer's
            // first.
            Assert.Equal(mixer.EffectGenerators[0].Parms2String(), copy.EffectGenerators[1].Parms2String());

            // An empty string leaves a mixer for which IsNone is true.
            copy.String2Parms(string.Empty, 0, 50);
            Assert.True(copy.IsNone());
        }

        [Fact]
        public void XLights3FieldsBecomeTheEffectsAndTheirParameters()
        {
            // {0} is filled with the effect number; entry 1 is red, the rest are green, and only
            // entries 1 and 2 are checked.
            string palette = string.Join(",", Enumerable.Range(1, 6).Select(i => "E{0}_BUTTON_Palette" + i + "=#" + (i == 1 ? "FF0000" : "00FF00") +
                                                                                ",E{0}_CHECKBOX_Palette" + i + "=" + (i <= 2 ? 1 : 0)));
            string fields = "Bars,Color Wash,Effect 2,ID_SLIDER_SparkleFrequency=110,ID_SLIDER_Brightness=100,ID_SLIDER_Contrast=0,ID_SLIDER_EffectLayerMix=40," +
                            "E1_SLIDER_Speed=10,E1_CHOICE_Bars_Direction=Left,E1_SLIDER_Bars_BarCount=3,E1_CHECKBOX_Bars_Highlight=0,E1_CHECKBOX_Bars_3D=1," +
                            string.Format(palette, 1) + ",E2_SLIDER_Speed=10,E2_CHECKBOX_ColorWash_HFade=1,E2_CHECKBOX_ColorWash_VFade=0," + string.Format(palette, 2);

            rgbEffectsMixClass mixer = new rgbEffectsMixClass(null);
            mixer.LoadXlights3Parms(fields.Split(','));

            Assert.False(mixer.IsNone());
            // Unchecked palette entries keep their colors with flag 0; Bars' direction, bar count,
            // highlight and 3D fields appear as left|3|False|True.
            Assert.Equal("bars:FFFF0000,FFFF0000,1;FF00FF00,FF00FF00,1;FF00FF00,FF00FF00,0;FF00FF00,FF00FF00,0;FF00FF00,FF00FF00,0;FF00FF00,FF00FF00,0;0:left|3|False|True|25",
                         mixer.EffectGenerators[0].Parms2String());
            Assert.StartsWith("colorwash:", mixer.EffectGenerators[1].Parms2String());
            // HFade=1 with VFade=0 gives the ending center_on|full.
            Assert.EndsWith(":center_on|full", mixer.EffectGenerators[1].Parms2String());
            // "Effect 2" with EffectLayerMix 40 becomes MixType Right at 40 %, and
            // SparkleFrequency 110 becomes Sparkle 50.
            Assert.Equal(new object[] { MixType.Right, 40, 50 }, new object[] { mixer.MixType, mixer.MixPercent, mixer.Sparkle });

            rgbEffectsMixClass off = new rgbEffectsMixClass(null);
            // The effect pair None and Off leaves nothing to mix.
            off.LoadXlights3Parms(("None,Off,Effect 1," + string.Format(palette, 1) + "," + string.Format(palette, 2)).Split(','));
            Assert.True(off.IsNone());
        }
    }
}

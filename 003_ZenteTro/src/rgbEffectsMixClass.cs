using System;
using System.Drawing;

namespace ZenteTro
{
    public class rgbEffectsMixClass : IPropPlayback
    {
        public rgbEffectsMixClass() { throw new NotImplementedException("issue 3"); }
        public rgbEffectsMixClass(IPropOrGroup prop) { throw new NotImplementedException("issue 3"); }
        public IPropOrGroup PropOrGroup { get; set; }
        public rgbEffectsClass[] EffectGenerators { get; private set; }
        public void EffectNone() { throw new NotImplementedException("issue 3"); }
        public void DoTick(int actualtick = -1) { throw new NotImplementedException("issue 3"); }
        public Color GetMixedColor(MixChannel mixIdx, int x, int y) { throw new NotImplementedException("issue 3"); }
        public MixType MixType { get; set; }
        public int MixPercent { get; set; }
        public int Sparkle { get; set; }
        public MixBrightnessMode BrightnessMode { get; set; }
        public int BrightnessModeValue { get; set; }
        public void SwapEffects() { throw new NotImplementedException("issue 3"); }
        public string Parms2String() { throw new NotImplementedException("issue 3"); }
        public void String2Parms(string parmString, long startTick, long endTick) { throw new NotImplementedException("issue 3"); }
        public string ShortName() { throw new NotImplementedException("issue 3"); }
        public void Restart() { throw new NotImplementedException("issue 3"); }
        public int RecommendedThumbnailFrame { get { throw new NotImplementedException("issue 3"); } }
        public void LoadXlights3Parms(string[] parms) { throw new NotImplementedException("issue 3"); }
        public bool IsNone() { throw new NotImplementedException("issue 3"); }
        public long expectedTicks { get { throw new NotImplementedException("issue 3"); } }
    }
}

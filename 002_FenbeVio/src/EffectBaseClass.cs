using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenbeVio
{
    /// <summary>
    /// EffectBaseClass is the base of every pixel effect. rgbEffectsClass finds its non-abstract subclasses
    /// in this assembly and names each effect after its class (EffectBars -> "bars").
    /// </summary>
    public abstract class EffectBaseClass : IDisposable
    {
        #region Constants
        protected const string parmsep = "|";
        protected const char parmsepch = '|';

        protected const string ImportXlights3 = "xLights3";
        protected const string ImportLOR2017 = "LOR2017";
        protected const string ImportLOR2018 = "LOR2018";
        protected const string ImportLOR = "LOR";

        /// <summary>Length of one tick (one rendered frame) in milliseconds</summary>
        public const int TimerMilliseconds = 100;
        /// <summary>Length of one tick in centiseconds</summary>
        public const int TimerCSec = TimerMilliseconds / 10;
        #endregion

        protected static Random random = new Random();

        public EffectBufferClass buffer { get; set; }

        #region Rectangle Movement
        protected int _Position;
        protected int _PeekABoo_Hold_Time;
        protected int _Bounce;

        protected Point CalcRectMovement(Size size, RectangleMovement movement, int speed, ref double xOffset, ref double yOffset)
        {
            throw new NotImplementedException("issue 2");
        }
        #endregion

        public abstract string Author();

        public abstract string Parms2String();

        public abstract void String2Parms(string parmString);

        public virtual void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
        }

        public abstract void ResetParms();

        public abstract void ResetState(bool newEffect);

        public abstract void Render();

        public virtual int RecommendedThumbnailFrame { get { return 0; } }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

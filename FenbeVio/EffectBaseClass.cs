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
        /// <summary>
        /// Both constants must hold the same character. Parameter text must not contain it, or
        /// String2Parms splits it into extra fields.
        /// </summary>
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

        /// <summary>
        /// One generator is shared by every effect instance.
        /// </summary>
        protected static Random random = new Random();

        public EffectBufferClass buffer { get; set; }

        #region Rectangle Movement
        /// <summary>Offset (-50..50, percent of the buffer) across the direction of movement</summary>
        protected int _Position;
        /// <summary>How long (tenths of a second) a peekaboo rectangle stays fully shown before it hides again</summary>
        protected int _PeekABoo_Hold_Time;
        /// <summary>Height (0..100, percent of half the buffer) of the wave, one a second, across the direction of movement</summary>
        protected int _Bounce;

        /// <summary>
        /// Returns where the top left corner of a rectangle (picture, text) of the given size goes in the buffer this tick.
        /// It rests in the centre; left/right/up/down and the diagonals move it in at one edge and out at the other, again and again;
        /// the peekaboo movements move it in from their edge to the centre, hold it there and move it back out.
        /// speed is in pixels a second; xOffset and yOffset keep the distance moved so far (0 when the effect starts).
        /// </summary>
        protected Point CalcRectMovement(Size size, RectangleMovement movement, int speed, ref double xOffset, ref double yOffset)
        {
            int width = buffer.width;
            int height = buffer.height;
            // Pixels per tick: speed 30 at 100 ms per tick moves 3 pixels.
            double step = speed * TimerMilliseconds / 1000.0;
            // Integer division happens before conversion, so the centre rounds down: width 11 and
            // size 4 give 3.
            double x = (width - size.Width) / 2;
            double y = (height - size.Height) / 2;
            bool vertical = false;

            switch (movement)
            {
                case RectangleMovement.left:
                case RectangleMovement.up_left:
                case RectangleMovement.down_left:
                    // The rectangle travels width+size.Width, so it starts just past one edge and
                    // leaves fully past the other before wrapping. The offset is read before it
                    // grows, so the first frame uses 0.
                    x = width - xOffset % (width + size.Width);
                    xOffset += step;
                    break;
                case RectangleMovement.right:
                case RectangleMovement.up_right:
                case RectangleMovement.down_right:
                    x = xOffset % (width + size.Width) - size.Width;
                    xOffset += step;
                    break;
                case RectangleMovement.peekaboo_left:
                    x = PeekABoo(-size.Width, x, step, ref xOffset);
                    break;
                case RectangleMovement.peekaboo_right:
                    x = PeekABoo(width, x, step, ref xOffset);
                    break;
            }

            // Diagonal movements pass through both switches. vertical is set only for pure up/down
            // and the top/bottom peekaboos, and it decides whether position and bounce shift x or
            // y.
            switch (movement)
            {
                case RectangleMovement.up:
                case RectangleMovement.up_left:
                case RectangleMovement.up_right:
                    y = height - yOffset % (height + size.Height);
                    yOffset += step;
                    vertical = movement == RectangleMovement.up;
                    break;
                case RectangleMovement.down:
                case RectangleMovement.down_left:
                case RectangleMovement.down_right:
                    y = yOffset % (height + size.Height) - size.Height;
                    yOffset += step;
                    vertical = movement == RectangleMovement.down;
                    break;
                case RectangleMovement.peekaboo_bottom:
                    y = PeekABoo(height, y, step, ref yOffset);
                    vertical = true;
                    break;
                case RectangleMovement.peekaboo_top:
                    y = PeekABoo(-size.Height, y, step, ref yOffset);
                    vertical = true;
                    break;
            }

            // offset and bounce go across the direction of movement (y grows downwards in the picture)
            double wave = Math.Sin(2 * Math.PI * buffer.EffectTick * TimerMilliseconds / 1000.0);
            // The wave repeats every 10 ticks, which is one second. The position term is integer
            // arithmetic: width 64 at position 25 gives 16. Bounce 100 swings by half the width or
            // height each way.
            if (vertical)
            {
                x += width * _Position / 100 + wave * _Bounce * width / 200;
            }
            else
            {
                y += height * _Position / 100 + wave * _Bounce * height / 200;
            }
            // Floor, unlike a cast, rounds partly hidden negative positions outward.
            return new Point((int)Math.Floor(x), (int)Math.Floor(y));
        }

        /// <summary>
        /// One peekaboo: moves from hidden to shown, holds for _PeekABoo_Hold_Time, moves back to hidden, and so on.
        /// offset is the distance moved so far.
        /// </summary>
        private double PeekABoo(double hidden, double shown, double step, ref double offset)
        {
            double distance = Math.Abs(shown - hidden);
            // The hold time goes from tenths of a second to ticks, then to distance, because
            // offset grows by step per tick. Hold 20 is 20 ticks, which is 60 at step 3.
            double hold = _PeekABoo_Hold_Time * 100 / TimerMilliseconds * step;
            // One cycle is moving in, holding and moving out: 2*distance+hold.
            double pos = offset % (2 * distance + hold);
            offset += step;
            if (pos < distance)
            {
                return hidden + (shown - hidden) * pos / distance;
            }
            if (pos < distance + hold)
            {
                return shown;
            }
            return shown + (hidden - shown) * (pos - distance - hold) / distance;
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

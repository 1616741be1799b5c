/*
 * Draws slanted color stripes that scroll sideways and wrap around the buffer width. A running
 * state value, advanced on every Render by the speed and width, sets the horizontal scroll. The
 * palette is repeated into equal-width bars, and one stripe is drawn in each bar. Each row is
 * shifted in proportion to the tangent of the rotation to give the slant. The stripe width can
 * pulse over the effect tick, blending swaps in a vertical palette gradient, and 3D darkens each
 * stripe toward its trailing edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LORDotNetShared;

namespace FenbeVio
{

    sealed class EffectSpirals : EffectBaseLOR
    {
        /// <summary>
        /// The accumulated scroll amount. ResetState zeroes it only for a new effect.
        /// </summary>
        private double state = 0;

        [IntRange(1, 5)]
        public Int32 e_Palette_Repeat { get; set; }

        public SpiralDirection e_Direction { get; set; }
        
        [IntRange(-100, 100)]
        public Int32 e_Rotation { get; set; }
        
        [IntRange(0, 100)]
        public Int32 e_Thickness { get; set; }

        [IntRange(0, 15)]
        public Int32 e_Thickness_Change { get; set; }

        [IntRange(0, 50)]
        public Int32 e_Speed { get; set; }

        public bool e_Blend { get; set; }
        public bool e_Show_3D { get; set; }

        #region generic effect functions
        /// <summary>
        /// Speed is written last. String2Parms reads the fields back by the same positions.
        /// </summary>
        public override string Parms2String()
        {
            return e_Palette_Repeat.ToString() + parmsep +
                e_Direction.ToString() + parmsep +
                e_Rotation.ToString() + parmsep +
                e_Thickness.ToString() + parmsep +
                e_Thickness_Change.ToString() + parmsep +
                e_Blend.ToString() + parmsep +
                e_Show_3D.ToString() + parmsep +
                e_Speed.ToString();
        }

        public override void String2Parms(String parmString)
        {
            ResetParms();
            String[] data = parmString.Split(parmsepch);
            if (data.Length > 0) e_Palette_Repeat = Convert.ToInt32(data[0]);
            if (data.Length > 1)
            {
                SpiralDirection tmpDirection;
                // An unparsable name leaves tmpDirection at the enum's default value.
                Enum.TryParse(data[1], out tmpDirection);
                e_Direction = tmpDirection;
            }
            if (data.Length > 2) e_Rotation = Convert.ToInt32(data[2]);
            if (data.Length > 3) e_Thickness = Convert.ToInt32(data[3]);
            if (data.Length > 4) e_Thickness_Change = Convert.ToInt32(data[4]);
            if (data.Length > 5) e_Blend = Convert.ToBoolean(data[5]);
            if (data.Length > 6) e_Show_3D = Convert.ToBoolean(data[6]);
            if (data.Length > 7) e_Speed = Convert.ToInt32(data[7]);
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            string theValue;
            bool grow = false;
            bool shrink = false;

            //		  0            1            2   
            //01234567890123456789012345678901234567
            //Spirals-v01
            //	SLIDER_Spirals_Count=1
            //	SLIDER_Speed=10
            //	SLIDER_Spirals_Direction=1 if positive, -1 otherwise
            //	SLIDER_Spirals_Rotation=20
            //	SLIDER_Spirals_Thickness=50
            //	CHECKBOX_Spirals_Blend=0
            //	CHECKBOX_Spirals_3D=0
            //	CHECKBOX_Spirals_Grow=0
            //	CHECKBOX_Spirals_Shrink=0
    
            switch (programNameVersion)
            {
                case ImportXlights3: //"Spirals-v01"

                    if (dicParms.TryGetValue("SLIDER_Spirals_Count", out theValue))
                    {
                        e_Palette_Repeat = Convert.ToInt32(theValue);
                    }

                    if (dicParms.TryGetValue("SLIDER_Speed", out theValue))
                    {
                        // Speed is read before direction so that a direction of "0" can override
                        // it with zero.
                        e_Speed = Convert.ToInt32(theValue) * 5 / 2;
                    }

                    if (dicParms.TryGetValue("SLIDER_Spirals_Direction", out theValue))
                    {
                        switch (theValue)
                        {
                            case "-1":
                                e_Direction = SpiralDirection.right_to_left;
                                break;
                            // The direction itself is left at its current value, and only the
                            // speed is zeroed.
                            case "0":
                                // no direction, effectively paused
                                e_Speed = 0;
                                break;
                            case "1":
                                e_Direction = SpiralDirection.left_to_right;
                                break;
                        }
                    }

                    if (dicParms.TryGetValue("SLIDER_Spirals_Rotation", out theValue))
                    {
                        e_Rotation = Convert.ToInt32(theValue);
                    }

                    if (dicParms.TryGetValue("SLIDER_Spirals_Thickness", out theValue))
                    {
                        e_Thickness = Convert.ToInt32(theValue);
                    }

                    if (dicParms.TryGetValue("CHECKBOX_Spirals_Blend", out theValue))
                    {
                        e_Blend = theValue == "0" ? false : true;
                    }

                    if (dicParms.TryGetValue("CHECKBOX_Spirals_3D", out theValue))
                    {
                        e_Show_3D = theValue == "0" ? false : true;
                    }
                    
                    if (dicParms.TryGetValue("CHECKBOX_Spirals_Grow", out theValue))
                    {
                        grow = theValue == "0" ? false : true;
                    }

                    if (dicParms.TryGetValue("CHECKBOX_Spirals_Shrink", out theValue))
                    {
                        shrink = theValue == "0" ? false : true;
                    }

                    // Only when both grow and shrink are checked does this set the fastest
                    // thickness pulse, 15.
                    if (grow)
                    {
                        if (shrink)
                        {
                            e_Thickness_Change = 15;
                        }
                    }
                    break;
            }
        }

        public override void ResetParms()
        {
            e_Palette_Repeat = 1;
            e_Direction = SpiralDirection.left_to_right;
            e_Rotation = 20;
            e_Thickness = 50;
            e_Thickness_Change = 0;
            e_Blend = false;
            e_Show_3D = false;
            e_Speed = 12;
        }

        public override void ResetState(Boolean newEffect)
        {
            if (newEffect) state = 0;
        }
        #endregion
       
        public override void Render()
        {
            // state increases by <speed> times width in one second
            state += buffer.width * e_Speed / 50.0;

            // The state is advanced before the buffer is cleared, so even the first frame is
            // already scrolled.
            buffer.Clear();
            int ht = buffer.height;
            int wd = buffer.width;

            // Worked example: wd 50, 3 colors and repeat 1 give 3 bars. barWd is 50 / 3 = 16, and
            // thickness 50 gives a stripe of 16·50/100 + 1 = 9. At speed 12 the state gains 12 per
            // frame, so after 10 frames the offset is 120 / 10 = 12. If there are more bars than
            // columns, barWd is 0 and the stripes are 1 pixel wide.
            int colorCount = buffer.ColorCount;

            // e_Palette_Repeat of how many times we go through the color array
            int barCount = colorCount * e_Palette_Repeat;

            // width of bar of one color
            int barWd = wd / barCount;

            // width of a stripe being drawn
            int stripeWd = barWd * e_Thickness / 100 + 1;

            // offset for animation
            long offset = (long)state * (e_Direction == SpiralDirection.left_to_right ? 1 : -1) / 10;

            // top-to-bottom shift
            double tanAngle = Math.Tan(e_Rotation / 80.0);

            // Rotation 20 gives tan(0.25) ≈ 0.255, so row 40 is shifted about 10 columns.
            // rotateOffset makes each stripe extend right for a non-negative rotation and left for
            // a negative one.
            int rotateOffset = e_Rotation < 0 ? -1 : 1;

            // if the stripe width needs to grow or shrink over time
            if (e_Thickness_Change > 0)
            {
                // find the maximum width change (barWid minus stripeWid)
                double thicknessMaxChange = barWd - stripeWd;
                // This is a sine of the effect tick mapped to 0..1. A larger thickness change
                // gives a smaller divisor and a faster pulse: 15 divides by 2, and 1 divides by
                // 16.
                double modulationPercent =
                    (Math.Sin((double)buffer.EffectTick / (17 - e_Thickness_Change)) / 2.0) + 0.5;
                // The stripe grows up to the full bar width. In the example above the maximum
                // change is 16 − 9 = 7, so at the peak the stripe is 16 wide.
                stripeWd += (int)(thicknessMaxChange * modulationPercent);
            }

            Color drawColor;
            
            // Bars are drawn in order, so where wrapped stripes overlap, a later bar overwrites an
            // earlier one.
            for (int i = 0; i < barCount; i++)
            {
                // draw the stripes
                long cbase = offset + i * barWd;
                int colorIndex = i % colorCount;
                drawColor = buffer.GetColor(colorIndex);

                for (int x = 0; x < stripeWd; x++)
                {
                    // Column x of the stripe is stepped from the bar's base in the rotateOffset
                    // direction.
                    long cdraw = cbase + rotateOffset * x;
                    for (int y = 0; y < ht; y++)
                    {
                        // C# % keeps the sign of the dividend, so a negative position stays
                        // negative and is moved into range next. For example, -3 % 50 = -3, which
                        // becomes 47.
                        int cx = (int)((cdraw + (long)(y * tanAngle)) % wd);
                        if (cx < 0) cx += wd;
                        // Blend replaces the bar color with a palette gradient by row. Row 0 uses
                        // (ht−1)/ht, and the bottom row, ht−1, uses 0.
                        if (e_Blend) drawColor = buffer.GetMultiColorBlend((double)(ht - y - 1) / ht, false);
                        if (e_Show_3D)
                        {
                            HSVValue hsvColor = ColorUtils.Color2HSV(drawColor);
                            // Value fades across the stripe, from full at x = 0 down to 1/stripeWd
                            // at the last column, which gives the shaded edge.
                            hsvColor.value *= ((double)((stripeWd - x)) / stripeWd);
                            buffer.SetHSV(cx, y, hsvColor);
                        }
                        else buffer.SetColor(cx, y, drawColor);
                    }
                }
            }
        }
    }
}

/*
 * Draws one of four mathematical color fields across the whole buffer each frame, animated by the
 * state field, which grows by e_Speed per Render call until ResetState(true) zeroes it.
 * Parms2String and String2Parms keep the seven settings in one fixed field order, ImportParms maps
 * an ImportXlights3 dictionary onto them, and ResetParms supplies defaults. Render clears the
 * buffer, computes a value per pixel for the chosen style, optionally skips bands of pixels by the
 * chunk and skip settings, and colors the rest either by hue (rainbow) or by palette blend, with
 * e_Hue_Shift offsetting both.
 */
using LORDotNetShared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenbeVio
{
    /// <summary>
    /// EffectButterfly renders an animated symmetrical butterfly like repetitive pattern with various styles.
    /// </summary>
    internal sealed class EffectButterfly : EffectBaseLOR
    {
        /// <summary>
        /// Frame accumulator; both the phase and the radial and block scale in Render derive from
        /// it.
        /// </summary>
        private int state;
        /// <summary>
        /// Backing field for e_Skip, whose setter rejects values below 1 so the modulo in Render
        /// never divides by zero.
        /// </summary>
        private int _skip = 2;

        #region Parms
        /// <summary>
        /// e_Style is a choice parameter from the Effect Window.
        /// From the xlights_rgbeffects.xml, the choices are:
        ///  Linear,Radial,Blocks
        /// Here they are stored as an enum.
        /// </summary>
        public ButterflyStyle e_Style { get; set; }

        /// <summary>
        /// e_Colors is a choice parameter from the Effect Window.
        /// From the xlights_rgbeffects.xml, the choices are:
        ///  Rainbow, Palette
        /// Here they are stored as an enum.
        /// </summary>
        public ButterflyColors e_Colors { get; set; }

        /// <summary>
        /// e_Chunks is an integer parameter from the Effect Window.
        /// </summary>
        [IntRange(1, 10)]
        public int e_Chunks { get; set; }

        /// <summary>
        /// e_Skip is an integer parameter from the Effect Window.
        /// </summary>
        [IntRange(2, 10)]
        public int e_Skip { get { return _skip; } set { if (value < 1) throw new Exception("Butterfly skip parameter must be 1 or more"); _skip = value; } }

        /// <summary>
        /// e_Direction is a choice parameter from the Effect Window.
        /// From the xlights_rgbeffects.xml, the choices are:
        ///  Normal, Reverse
        /// </summary>
        public ButterflyDirection e_Direction { get; set; }

        /// <summary>
        /// e_Hue_Shift is an integer parameter from the Effect Window.
        /// </summary>
        [IntRange(0, 100)]
        public int e_Hue_Shift { get; set; }

        /// <summary>
        /// e_Speed is an integer parameter from Effect Window.
        /// </summary>
        [IntRange(0, 50)]
        public int e_Speed { get; set; }
        #endregion

        #region Effect-Specific Parms2String Method
        // Returns a string showing the values of the parameters for this effect
        public override string Parms2String()
        {
            // Order here must match the indexes String2Parms reads: style, chunks, skip,
            // direction, hue shift, speed, colors.
            return
                e_Style + parmsep +
                e_Chunks + parmsep +
                e_Skip + parmsep +
                e_Direction + parmsep +
                e_Hue_Shift + parmsep +
                e_Speed + parmsep +
                e_Colors;
        }

        // Sets the parameter values from the provided parmString
        public override void String2Parms(string parmString)
        {
            // Resetting first keeps defaults for fields missing from a short string.
            ResetParms();
            string[] parms = parmString.Split(parmsepch);
            if (parms.Length > 0)
            {
                ButterflyStyle temp;
                // A failed parse assigns the enum's zero value, since the TryParse result is not
                // checked.
                Enum.TryParse(parms[0], out temp);
                e_Style = temp;
            }
            if (parms.Length > 1)
            {
                e_Chunks = Convert.ToInt32(parms[1]);
            }
            if (parms.Length > 2)
            {
                // Goes through the e_Skip setter, so a stored 0 or negative value throws here.
                e_Skip = Convert.ToInt32(parms[2]);
            }
            if (parms.Length > 3)
            {
                ButterflyDirection temp;
                Enum.TryParse(parms[3], out temp);
                e_Direction = temp;
            }
            if (parms.Length > 4)
            {
                e_Hue_Shift = Convert.ToInt32(parms[4]);
            }
            if (parms.Length > 5)
            {
                e_Speed = Convert.ToInt32(parms[5]);
            }
            if (parms.Length > 6)
            {
                ButterflyColors temp;
                Enum.TryParse(parms[6], out temp);
                e_Colors = temp;
            }
        }

        // Imports the parameter values from the provided dictionary
        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            string p;
            // Only the ImportXlights3 format is handled; any other name leaves every setting
            // unchanged, and e_Hue_Shift is never imported.
            switch (programNameVersion)
            {
                case ImportXlights3:
                    {
                        string temp;
                        if (dicParms.TryGetValue("CHOICE_Butterfly_Colors", out temp))
                        {
                            switch (temp)
                            {
                                case "Palette":
                                    e_Colors = ButterflyColors.palette;
                                    break;
                                default:
                                    e_Colors = ButterflyColors.rainbow;
                                    break;
                            }
                        }

                        if (dicParms.TryGetValue("CHOICE_Butterfly_Direction", out temp))
                        {
                            switch (temp)
                            {
                                case "Reverse":
                                    e_Direction = ButterflyDirection.reverse;
                                    break;
                                default:
                                    e_Direction = ButterflyDirection.normal;
                                    break;
                            }
                        }

                        // The style slider is matched as text: "2" radial, "3" blocks, "5" corner,
                        // and anything else, including "1" and "4", linear.
                        if (dicParms.TryGetValue("SLIDER_Butterfly_Style", out temp))
                        {
                            switch (temp)
                            {
                                case "2":
                                    e_Style = ButterflyStyle.radial;
                                    break;
                                case "3":
                                    e_Style = ButterflyStyle.blocks;
                                    break;
                                case "5":
                                    e_Style = ButterflyStyle.corner;
                                    break;
                                default:
                                    e_Style = ButterflyStyle.linear;
                                break;
                            }
                        }

                        if (dicParms.TryGetValue("SLIDER_Butterfly_Chunks", out p)) e_Chunks = Convert.ToInt32(p);
                        // Passes through the e_Skip setter, so an imported skip below 1 throws.
                        if (dicParms.TryGetValue("SLIDER_Butterfly_Skip", out p)) e_Skip = Convert.ToInt32(p);
                        // Slider value times 2.5 with integer truncation; 10 becomes 25.
                        if (dicParms.TryGetValue("SLIDER_Speed", out p)) e_Speed = Convert.ToInt32(p) * 5 / 2;
                        break;
                    }
            }
        }
        #endregion

        #region Effect-Specific ResetParms Method

        public override void ResetParms()
        {
            // Define initial parm values for this effect
            e_Style = ButterflyStyle.linear;
            e_Colors = ButterflyColors.rainbow;
            e_Chunks = 1;
            // Assigned through the e_Skip setter, which accepts 2.
            e_Skip = 2;
            e_Direction = ButterflyDirection.normal;
            e_Hue_Shift = 0;
            e_Speed = 25;
        }

        #endregion

        #region Effect-Specific ResetState Method

        public override void ResetState(bool newEffect)
        {
            if (newEffect)
            {
                // Zeroing the accumulator restarts the animation phase and the radial and block
                // scale.
                state = 0;
            }
        }

        #endregion

        #region Effect-Specific Render Method

        public override void Render()
        {
            int y;
            int x;
            double x_calc;
            double y_calc;

            double x1;
            double y1;

            double z;
            int n;

            int rows = buffer.height;
            int columns = buffer.width;

            // Hue shift 0-100 becomes an offset from 0 to 1 added to each pixel's value.
            double offset = ((double)e_Hue_Shift / 100);      // 0 to .99
            double phi = Math.PI * 2;    // 2 pi constant based on circular angles.
            // Angle step per unit of x+y for linear; a full turn spans the buffer's width plus
            // height.
            double c1 = phi / (rows + columns);     // angle between each row+column distance.
            // Smaller per-pixel step used by corner, where a full turn takes width times height.
            double c2 = phi / (rows * columns);

            // Returns before advancing state, so an empty buffer does not move the animation.
            if (rows == 0 || columns == 0) return;

            state += e_Speed;

            long m = rows * 2;

            // Integer math: with 20 rows and state 250, 20*250/500 = 10, so pos is 10; pos wraps
            // within 0 to 2*rows-1.
            long pos = (long)((rows * state / 50 / 10) % m);   //r2 range of 0 to m
            // Phase in floating point, 0.5 at state 250; unlike pos it is not wrapped.
            double time = (double)state / 50 / 10;

            // Negating the phase runs the sine patterns backwards.
            if (e_Direction == ButterflyDirection.reverse) time = -time;

            // Clearing first means pixels rejected by the chunk test stay at 0 rather than keeping
            // the previous frame.
            buffer.Clear();

            switch (e_Style)
            {
                case ButterflyStyle.linear:
                    for (x = 0; x < columns; x++)
                    {
                        for (y = 0; y < rows; y++)
                        {
                            x1 = (x * x);
                            y1 = (y * y);

                            // Because |x*x - y*y| never exceeds x*x + y*y, z / n stays between 0
                            // and 1.
                            z = Math.Abs(((x1 - y1) * Math.Sin((time + ((double)x + y) * c1))));

                            n = (x * x + y * y);

                            // At the origin n is 0, and the pixel gets 0 instead of dividing by
                            // zero.
                            x_calc = n > 0 ? (z / n) : 0;

                            // With more than one chunk, the value is cut into e_Chunks bands and
                            // bands whose index is a multiple of e_Skip are left black. Example:
                            // chunks 4, skip 2: 0.3 gives band 1, drawn; 0.6 gives band 2,
                            // skipped.
                            if (e_Chunks <= 1 || ((int)(x_calc * e_Chunks) % e_Skip != 0))
                            {
                                // SetHue uses only the fractional part of its argument, so adding
                                // the offset wraps around the color wheel.
                                if (e_Colors == ButterflyColors.rainbow) // rainbow
                                {
                                    buffer.SetHue(x, y, x_calc + offset);
                                }
                                else
                                {
                                    // With no shift the palette runs first to last; with a shift
                                    // it blends circularly, but values of 1 or more clamp at the
                                    // end of the palette instead of wrapping.
                                    if (e_Hue_Shift == 0)
                                        buffer.SetColorBlend(x, y, x_calc, false);
                                    else
                                        buffer.SetColorBlend(x, y, x_calc+offset, true);
                                }
                            }
                        }
                    }
                    break;

                case ButterflyStyle.radial:
                    for (x = 0; x < columns; x++)
                    {
                        for (y = 0; y < rows; ++y)
                        {
                            // A triangle wave over pos: rises from 1 to rows, then falls back.
                            // With 20 rows, pos 5 gives 6 and pos 30 gives 10.
                            y_calc = (pos < m / 2 ? (pos + 1) : (m - pos));
                            x1 = ((x - ((double)columns / 2)) / y_calc);
                            y1 = ((y - ((double)rows / 2)) / y_calc);

                            // Distance from the buffer center, divided by the pulsing scale; it
                            // can exceed 1, wrapping in rainbow mode and clamping in palette mode.
                            x_calc = Math.Sqrt(x1 * x1 + y1 * y1);

                            if (e_Chunks <= 1 || ((int)(x_calc * e_Chunks) % e_Skip != 0))
                            {
                                if (e_Colors == ButterflyColors.rainbow) // rainbow
                                {
                                    buffer.SetHue(x, y, x_calc + offset);
                                }
                                else
                                {
                                    if (e_Hue_Shift == 0)
                                        buffer.SetColorBlend(x, y, x_calc, false);
                                    else
                                        buffer.SetColorBlend(x, y, x_calc + offset, true);
                                }
                            }
                        }
                    }
                    break;

                case ButterflyStyle.blocks:
                    for (x = 0; x < columns; x++)
                    {
                        for (y = 0; y < rows; ++y)
                        {
                            y_calc = (pos < m / 2 ? (pos + 1) : (m - pos));
                            // Same triangle wave as radial, compressed to a tenth and offset by
                            // rows/60 so the divisor stays above zero.
                            y_calc = y_calc * 0.1 + rows / 60.0;
                            x1 = ((x - (columns / 2.0)) / (y_calc));
                            y1 = ((y - (rows / 2.0)) / (y_calc));

                            // Ranges from -1 to 1; negative values clamp to the first palette
                            // color in palette mode, while SetHue wraps them.
                            x_calc = Math.Sin(x1) * Math.Cos(y1);

                            if (e_Chunks <= 1 || ((int)(x_calc * e_Chunks) % e_Skip != 0))
                            {
                                if (e_Colors == ButterflyColors.rainbow) // rainbow
                                {
                                    buffer.SetHue(x, y, x_calc + offset);
                                }
                                else
                                {
                                    if (e_Hue_Shift == 0)
                                        buffer.SetColorBlend(x, y, x_calc, false);
                                    else
                                        buffer.SetColorBlend(x, y, x_calc + offset, true);
                                }
                            }
                        }
                    }
                    break;

                case ButterflyStyle.corner:
                    c2 = phi / (rows * columns);

                    for (x = 0; x < columns; x++)
                    {
                        for (y = 0; y < rows; y++)
                        {
                            x1 = (x * x);
                            y1 = (y * y);

                            // Same formula as linear, but with the smaller c2 step, so the sine
                            // changes slowly across the buffer.
                            z = Math.Abs(((x1 - y1) * Math.Sin((time + ((double)x + y) * c2))));

                            n = (x * x + y * y);

                            x_calc = n > 0 ? (z / n) : 0;

                            if (e_Chunks <= 1 || ((int)(x_calc * e_Chunks) % e_Skip != 0))
                            {
                                if (e_Colors == ButterflyColors.rainbow) // rainbow
                                {
                                    buffer.SetHue(x, y, x_calc + offset);
                                }
                                else
                                {
                                    if (e_Hue_Shift == 0)
                                        buffer.SetColorBlend(x, y, x_calc, false);
                                    else
                                        buffer.SetColorBlend(x, y, x_calc + offset, true);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        #endregion
    }   // End EffectButterfly class
}

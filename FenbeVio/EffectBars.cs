/*
 * Fills the effect buffer each frame with stripes of palette colors that travel in the direction
 * set by e_Direction. Parms2String and String2Parms turn the five settings into a separator-joined
 * string and back in one fixed field order, ImportParms maps an ImportXlights3 parameter
 * dictionary onto them, and ResetParms supplies defaults. Render picks a vertical or horizontal
 * layout, derives a bar size and a repeating cycle length from the palette size and
 * e_Palette_Repeat, then paints one color per row or column, shifted by an offset. For the block
 * directions the offset comes from the effect tick; for the others it comes from the state field,
 * which grows on every Render call until ResetState(true) zeroes it.
 */
using LORDotNetShared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenbeVio
{
    /// <summary>
    /// EffectBars renders an animated block of bars with various animation styles.
    /// </summary>
    internal sealed class EffectBars : EffectBaseLOR
    {
        /// <summary>
        /// Scroll accumulator shared by both layouts; it grows on every non-block Render call and
        /// persists between frames, so the pattern keeps moving only while the same instance
        /// renders successive ticks.
        /// </summary>
        private double state;

        #region Parms
        /// <summary>
        /// e_Bars_Direction is a choice parameter from the Effect Window.
        /// From the xlights_rgbeffects.xml, there are 12 choices:
        ///   up,down,expand,compress,left,right,H-expand,H-compress,Alternate Down,Alternate Up,Alternate Left,Alternate Right
        /// Here they are stored as an enum.
        /// </summary>
        public BarsDirection e_Direction { get; set; }

        /// <summary>
        /// e_Palette_Repeat is an integer parameter from the Effect Window.
        /// </summary>
        [IntRange(1, 5)]
        public int e_Palette_Repeat { get; set; }

        /// <summary>
        /// e_Speed is an integer parameter from Effect Window.
        /// </summary>
        [IntRange(0, 50)]
        public int e_Speed { get; set; }

        /// <summary>
        /// e_Highlight is a checkbox parameter from the Effect Window.
        /// </summary>
        public bool e_Highlight  { get; set; }

        /// <summary>
        /// e_Show_3D is a checkbox parameter from the Effect Window.
        /// </summary>
        public bool e_Show_3D { get; set; }
        #endregion

        #region Effect-Specific Parms2String Method
        // Returns a string showing the values of the parameters for this effect
        public override string Parms2String()
        {
            // Field order here must match the indexes String2Parms reads: direction, palette
            // repeat, highlight, 3D, speed.
            return
                e_Direction + parmsep +
                e_Palette_Repeat + parmsep +
                e_Highlight + parmsep +
                e_Show_3D + parmsep +
                e_Speed;
        }

        // Sets the parameter values from the provided parmString
        public override void String2Parms(string parmString)
        {
            // Resetting first means a string with fewer than five fields leaves the missing
            // trailing settings at their defaults.
            ResetParms();
            string[] parms = parmString.Split(parmsepch);
            if (parms.Length > 0)
            {
                BarsDirection temp;
                // On a failed parse TryParse sets temp to the enum's zero value, and that value is
                // assigned without checking the return.
                Enum.TryParse(parms[0], out temp);
                e_Direction = temp;
            }
            if (parms.Length > 1)
            {
                // Convert.ToInt32 throws on non-numeric text, so a malformed field aborts the load
                // after the earlier fields were already set.
                e_Palette_Repeat = Convert.ToInt32(parms[1]);
            }
            if (parms.Length > 2)
            {
                e_Highlight = Convert.ToBoolean(parms[2]);
            }
            if (parms.Length > 3)
            {
                e_Show_3D = Convert.ToBoolean(parms[3]);
            }
            if (parms.Length > 4)
            {
                e_Speed = Convert.ToInt32(parms[4]);
            }
        }

        // Imports the parameter values from the provided dictionary
        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            string p;
            switch (programNameVersion)
            {
                case ImportXlights3:
                    {
                        // Read with the indexer, so this key must be present; the string match is
                        // case-sensitive and any unmatched text falls through to up.
                        switch (dicParms["CHOICE_Bars_Direction"])
                        {
                            case "up":
                                e_Direction = BarsDirection.up;
                                break;
                            case "down":
                                e_Direction = BarsDirection.down;
                                break;
                            case "expand":
                                e_Direction = BarsDirection.V_expand;
                                break;
                            case "compress":
                                e_Direction = BarsDirection.V_compress;
                                break;
                            case "Left":
                                e_Direction = BarsDirection.left;
                                break;
                            case "Right":
                                e_Direction = BarsDirection.right;
                                break;
                            case "H-expand":
                                e_Direction = BarsDirection.H_expand;
                                break;
                            case "H-compress":
                                e_Direction = BarsDirection.H_compress;
                                break;
                            case "Alternate Up":
                                e_Direction = BarsDirection.block_up;
                                break;
                            case "Alternate Down":
                                e_Direction = BarsDirection.block_down;
                                break;
                            case "Alternate Left":
                                e_Direction = BarsDirection.block_left;
                                break;
                            case "Alternate Right":
                                e_Direction = BarsDirection.block_right;
                                break;
                            default:
                                e_Direction = BarsDirection.up;
                                break;
                        }
                        // The imported bar count becomes the palette repeat, so the number of bars
                        // in Render is this value times the active color count.
                        if (dicParms.TryGetValue("SLIDER_Bars_BarCount", out p)) e_Palette_Repeat = Convert.ToInt32(p);
                        // Any value other than the exact string "0", including an empty string,
                        // turns the checkbox on.
                        if (dicParms.TryGetValue("CHECKBOX_Bars_Highlight", out p)) e_Highlight = p != "0";
                        if (dicParms.TryGetValue("CHECKBOX_Bars_3D", out p)) e_Show_3D = p != "0";
                        // Integer arithmetic scales the slider by 2.5 and truncates: 10 becomes
                        // 25, 7 becomes 17.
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
            e_Palette_Repeat = 1;
            e_Direction = BarsDirection.up;
            e_Highlight = false;
            e_Show_3D = false;
            e_Speed = 12;
        }

        #endregion

        #region Effect-Specific ResetState Method

        /// <summary>
        /// Only a new effect clears the scroll accumulator; continuing the same effect keeps its
        /// position.
        /// </summary>
        public override void ResetState(bool newEffect)
        {
            if (newEffect)
            {
                state = 0;
            }
        }

        #endregion

        #region Effect-Specific Render Method

        public override void Render()
        {
            // local Variables
            Int32 colorcnt = buffer.ColorCount;
            // colorcnt is maximum total palette defined.

            int numBars = e_Palette_Repeat * colorcnt;   // total colors times palette repeat
            // With no active colors numBars would be 0, and the later divisions by numBars need at
            // least 1.
            if (numBars < 1) numBars = 1;

            int rows = buffer.height;
            int columns = buffer.width;

            // These six directions paint whole rows; every other direction, including any value
            // not listed here, goes to the column branch.
            if (e_Direction == BarsDirection.up || e_Direction == BarsDirection.down || e_Direction == BarsDirection.V_compress || e_Direction == BarsDirection.V_expand || e_Direction == BarsDirection.block_up || e_Direction == BarsDirection.block_down)
            {
                // Vertical Bars (either Forward or Reverse)
                int barheight = Math.Max(1, rows / numBars);
                // Rows up to and including this index (expand) or from it onward (compress) are
                // painted together with their mirror rows, so both halves match.
                int halfwayPoint = rows / 2;

                // One cycle covers each palette color once. Example: 20 rows, 3 colors, repeat 2
                // give numBars 6, barheight 3, eoch 9, so rows 0-2 get color 0, 3-5 color 1, 6-8
                // color 2, then the cycle repeats.
                int eoch = Math.Max(1,colorcnt * barheight);    // end of color history, to keep palette color order the same
                Int64 b;
                // Block modes jump a whole bar at a time: the tick product is integer-divided by
                // 100 before multiplying by barheight. Example: tick 40, speed 12 gives 480/100 =
                // 4, times barheight 3 = offset 12.
                if (e_Direction == BarsDirection.block_up || e_Direction == BarsDirection.block_down)
                {
                    // alternate blocks 
                    b = buffer.EffectTick * e_Speed / 100 * barheight;
                }
                else
                {
                    // All other Bar effects
                    state += (double)rows * e_Speed / 100;
                    // Smooth modes advance rows*speed/100 per frame and use a quarter of that,
                    // wrapped into one cycle. Example: 20 rows, speed 12 add 2.4 per frame; after
                    // 5 frames state is 12, so the offset is 3.
                    b = (Int64)(state / 4) % eoch;
                }
                for (int y = 0; y < rows; ++y)
                {
                    Int64 Y_ptr = y + b;
                    // Wrapping by eoch and dividing by barheight keeps colorNum between 0 and
                    // colorcnt-1 for non-negative pointers; with 9/3, pointer 13 gives 4/3 = color
                    // 1.
                    int colorNum = (int)(Y_ptr % eoch) / barheight;	// let's make it a circular wipe

                    HSVValue Y_hsv = buffer.GetHSV(colorNum);

                    // The first row of every bar loses its saturation, leaving a pale leading
                    // edge.
                    if (e_Highlight && (Y_ptr) % barheight == 0) Y_hsv.saturation = 0;
                    // Brightness falls linearly across each bar; with barheight 3 the three rows
                    // get factors 2/3, 1/3 and 0, so the last row of every bar is black.
                    if (e_Show_3D) Y_hsv.value *= (double)(barheight - (Y_ptr) % barheight - 1) / barheight;

                    switch (e_Direction)
                    {
                        // Row y is written directly; up below writes the same data to the mirrored
                        // row, so the two directions scroll opposite ways.
                        case BarsDirection.down:
                        case BarsDirection.block_down:
                            for (int x = 0; x < columns; ++x)
                                buffer.SetHSV(x, y, Y_hsv);
                            break;
                        case BarsDirection.up:
                        case BarsDirection.block_up:
                            for (int x = 0; x < columns; ++x)
                                buffer.SetHSV(x, rows - y - 1, Y_hsv);
                            break;
                        // Near the middle, rows written from both ends overlap; the later write of
                        // the loop wins.
                        case BarsDirection.V_expand:
                            if (y <= halfwayPoint)
                            {
                                for (int x = 0; x < columns; ++x)
                                {
                                    buffer.SetHSV(x, y, Y_hsv);
                                    buffer.SetHSV(x, rows - y - 1, Y_hsv);
                                }
                            }
                            break;
                        // Painting runs from the middle outward while mirroring, the reverse of
                        // V_expand's range.
                        case BarsDirection.V_compress:
                            if (y >= halfwayPoint)
                            {
                                for (int x = 0; x < columns; ++x)
                                {
                                    buffer.SetHSV(x, y, Y_hsv);
                                    buffer.SetHSV(x, rows - y - 1, Y_hsv);
                                }
                            }
                            break;
                    }
                }
            }
            else
            {
                // Horizontal Bars (either Forward or Reverse)
                int barwidth = Math.Max(1, columns / numBars);
                int halfwayPoint = columns / 2;

                // Same cycle rule as the vertical branch, measured in columns.
                int eoch = Math.Max(1,colorcnt * barwidth);    // end of color history, to keep palette color order the same
                Int64 b;
                // The offset advances in whole bar widths for the two block directions.
                if (e_Direction == BarsDirection.block_left || e_Direction == BarsDirection.block_right)
                {
                    // alternate blocks 
                    b = buffer.EffectTick * e_Speed / 100 * barwidth;
                }
                else
                {
                    // All other Bar effects
                    state += (double)eoch * e_Speed / 100;
                    // Unlike the vertical branch, the step here scales with eoch rather than with
                    // the buffer width; state is the same field in both branches.
                    b = (Int64)(state / 4) % eoch;
                }

                for (int x = 0; x < columns; ++x)
                {
                    Int64 X_ptr = x + b;
                    // Same circular indexing as the vertical branch: the pointer wraps within eoch
                    // and the bar width picks the palette index.
                    int colorNum = (int)(X_ptr % eoch) / barwidth;	// let's make it a circular wipe

                    HSVValue X_hsv = buffer.GetHSV(colorNum);

                    // Highlight and 3D shading apply per column, using the position within each
                    // bar width.
                    if (e_Highlight && (X_ptr) % barwidth == 0) X_hsv.saturation = 0;
                    if (e_Show_3D) X_hsv.value *= (double)(barwidth - (X_ptr) % barwidth - 1) / barwidth;

                    switch (e_Direction)
                    {
                        // right mirrors the column index while left writes column x, so the two
                        // scroll in opposite directions.
                        case BarsDirection.right:
                        case BarsDirection.block_right:
                            for (int y = 0; y < rows; ++y)
                                buffer.SetHSV(columns - x - 1, y, X_hsv);
                            break;
                        case BarsDirection.left:
                        case BarsDirection.block_left:
                            for (int y = 0; y < rows; ++y)
                                buffer.SetHSV(x, y, X_hsv);
                            break;
                        // Columns up to the middle are painted together with their mirror columns.
                        case BarsDirection.H_expand:
                            if (x <= halfwayPoint)  // lower end
                            {
                                for (int y = 0; y < rows; ++y)
                                {
                                    buffer.SetHSV(x, y, X_hsv);
                                    buffer.SetHSV(columns - x - 1, y, X_hsv);
                                }
                            }
                            break;
                        // Columns from the middle onward are painted with their mirrors, the
                        // opposite half from H_expand.
                        case BarsDirection.H_compress:
                            if (x >= halfwayPoint)  // upper end
                            {
                                for (int y = 0; y < rows; ++y)
                                {
                                    buffer.SetHSV(x, y, X_hsv);
                                    buffer.SetHSV(columns - x - 1, y, X_hsv);
                                }
                            }
                            break;
                    }
                }
            }
        }

        #endregion
    }   // End EffectBars class
}

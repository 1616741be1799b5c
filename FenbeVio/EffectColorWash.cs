using LORDotNetShared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenbeVio
{
    /// <summary>
    /// EffectColorWash renders a color panel that gets lighter or darker for each channel.
    /// </summary>
    internal sealed class EffectColorWash : EffectBaseLOR
    {
        #region Parms
        /// <summary>
        /// e_Horizontal_Fade is a choice parameter from the Effect Window.
        /// From the xlights_rgbeffects.xml, the choices are:
        ///   Full, Left-Right, Center In, Center Out, Right-Left
        /// </summary>
        public ColorWashHorizontal e_Horizontal_Fade { get; set; }

        /// <summary>
        /// e_Vertical_Fade is a choice parameter from the Effect Window.
        /// From the xlights_rgbeffects.xml, the choices are:
        ///   Full, Top-Bottom, Center In, Center Out, Bottom-Top
        /// </summary>
        public ColorWashVertical e_Vertical_Fade { get; set; }

        /// <summary>
        /// Member names are what Parms2String saves and String2Parms parses, so renaming a member
        /// breaks stored strings. The first member is also what a failed TryParse yields.
        /// </summary>
        public enum ColorWashHorizontal { full, left_to_right, center_on, center_off, right_to_left }
        public enum ColorWashVertical { full, top_to_bottom, center_on, center_off, bottom_to_top }
        #endregion

        #region Effect-Specific Parms2String Method
        // Returns a string showing the values of the parameters for this effect
        public override string Parms2String()
        {
            return
                e_Horizontal_Fade + parmsep +
                e_Vertical_Fade;
        }

        // Sets the parameter values from the provided parmString
        public override void String2Parms(string parmString)
        {
            // Reset first so that fields missing from a short string keep their defaults.
            ResetParms();
            string[] parms = parmString.Split(parmsepch);
            if (parms.Length > 0)
            {
                ColorWashHorizontal temp;
                // A failed parse still writes the enum's zero value, full, so unknown text falls
                // back to no fade.
                Enum.TryParse(parms[0], out temp);
                e_Horizontal_Fade = temp;
            }
            if (parms.Length > 1)
            {
                ColorWashVertical temp;
                Enum.TryParse(parms[1], out temp);
                e_Vertical_Fade = temp;
            }
        }

        // Imports the parameter values from the provided dictionary
        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            string p;
            switch (programNameVersion)
            {
                // Only a nonzero checkbox is mapped, and always to center_on. A "0" or a missing
                // key leaves the current value, because nothing is reset here.
                case ImportXlights3:
                    {
                        if (dicParms.TryGetValue("CHECKBOX_ColorWash_HFade", out p))
                            if (p != "0") e_Horizontal_Fade = ColorWashHorizontal.center_on;
                        if (dicParms.TryGetValue("CHECKBOX_ColorWash_VFade", out p))
                            if (p != "0") e_Vertical_Fade = ColorWashVertical.center_on;
                        break;
                    }
            }
        }
        #endregion

        #region Effect-Specific ResetParms Method

        public override void ResetParms()
        {
            // Define initial parm values for this effect
            e_Horizontal_Fade = ColorWashHorizontal.full;
            e_Vertical_Fade = ColorWashVertical.full;
        }

        #endregion

        #region Effect-Specific ResetState Method

        public override void ResetState(bool newEffect)
        {
            // No state logic required
        }

        #endregion

        #region Effect-Specific Render Method

        public override void Render()
        {
            int numRows = buffer.height;
            int numColumns = buffer.width;

            HSVValue hsvTemp = buffer.GetHSV(0);
            // Centre coordinates for the center modes. Width 5 gives w = 2, so column 0 scores
            // |2-0|/2 = 1 and column 2 scores 0. A single row or column gives 0, and the guards
            // below then skip the division.
            double h = ((numRows - 1) / 2.0);
            double w = ((numColumns - 1) / 2.0);

            for (int x = 0; x < numColumns; ++x)
            {
                for (int y = 0; y < numRows; ++y)
                {
                    HSVValue hsv = hsvTemp;

                    // The horizontal and vertical factors multiply, so combined fades compound.
                    // full matches no case and leaves the value unchanged.
                    switch (e_Horizontal_Fade)
                    {
                        case ColorWashHorizontal.left_to_right:
                            // This never reaches 0: width 4 gives 1, 0.75, 0.5, 0.25.
                            hsv.value *= 1 - (1.0 * x / numColumns);      // left to right dimming
                            break;
                        case ColorWashHorizontal.center_on:
                            // With w == 0 the factor is 1, so a one-column buffer stays at full
                            // value here and goes dark under center_off.
                            hsv.value *= 1 - (w == 0 ? 0 : Math.Abs(w - x) / w);      // center fade out
                            break;
                        case ColorWashHorizontal.center_off:
                            hsv.value *= (w == 0 ? 0 : Math.Abs(w - x) / w);      // center fade in
                            break;
                        case ColorWashHorizontal.right_to_left:
                            // Starts at 0 and stops short of 1: width 4 gives 0, 0.25, 0.5, 0.75.
                            hsv.value *= (double)x / numColumns;      // right to left dimming
                            break;
                    }

                    switch (e_Vertical_Fade)
                    {
                        case ColorWashVertical.top_to_bottom:
                            hsv.value *= (double)y / numRows;      // top to bottom dimming
                            break;
                        case ColorWashVertical.center_on:
                            hsv.value *= 1 - (h == 0 ? 0 : Math.Abs(h - y) / h);      // center fade out
                            break;
                        case ColorWashVertical.center_off:
                            hsv.value *= (h == 0 ? 0 : Math.Abs(h - y) / h);      // center fade in
                            break;
                        case ColorWashVertical.bottom_to_top:
                            hsv.value *= ( 1.0 - (1.0 * y / numRows) );      // lower adjusted up fading
                            break;
                    }
                    buffer.SetHSV(x, y, hsv);
                }
            }

        }

        #endregion



    }
}

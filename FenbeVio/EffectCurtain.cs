/*
 * Draws a colour-blended curtain that opens or closes from one edge, or from both sides for center
 * and middle, with a curved swag along its leading edge. Render builds SwagArray, a quadratic
 * profile cached until its length changes, then turns either the step counter state or the
 * buffer's TimeRatio into a travel distance, picks a direction and passes the distance to
 * DrawCurtainHorizontal or DrawCurtainVertical. state advances by e_Speed each frame and is reset
 * only by ResetState(true); LastCurtainDir and LastCurtainLimit carry direction between frames for
 * movements other than open and close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace FenbeVio
{
    sealed class EffectCurtain : EffectBaseLOR
    {
        public CurtainEdge e_Curtain_Edge { get; set; }
        public CurtainMovement e_Movement { get; set; }
        [IntRange(0, 10)]
        public int e_Swag_Width { get; set; }
        public RepeatMode e_Repeat_Mode { get; set; }
        [IntRange(0, 50)]
        public int e_Speed { get; set; }

        /// <summary>
        /// Step counter: each Render adds e_Speed, and the at-speed modes take position from it
        /// modulo the repeat length.
        /// </summary>
        private int state = 0;
        private List<int> SwagArray = new List<int>();

        /// <summary>
        /// Used only for movements other than open and close: the previous frame's direction and
        /// travel, compared with the current travel to detect a wrap.
        /// </summary>
        private int LastCurtainDir, LastCurtainLimit;

        public override string Parms2String()
        {
            return e_Curtain_Edge.ToString() + parmsep
                + e_Movement.ToString() + parmsep
                + e_Swag_Width.ToString() + parmsep
                + e_Repeat_Mode.ToString() + parmsep
                + e_Speed.ToString();
        }

        public override void String2Parms(string parmString)
        {
            ResetParms();
            string[] p = parmString.Split(parmsepch);
            CurtainEdge tempCurtainEdge;
            if (p.Length > 0 && Enum.TryParse(p[0], out tempCurtainEdge))
                e_Curtain_Edge = tempCurtainEdge;
            CurtainMovement tempMovement;
            if (p.Length > 1 && Enum.TryParse(p[1], out tempMovement))
                e_Movement = tempMovement;
            if (p.Length > 2)
                e_Swag_Width = Convert.ToInt32(p[2]);
            RepeatMode tempRM;
            if (p.Length > 3 && Enum.TryParse(p[3], out tempRM))
                e_Repeat_Mode = tempRM;
            if (p.Length > 4)
                e_Speed = Convert.ToInt32(p[4]);
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            CurtainEdge tempCurtainEdge;
            CurtainMovement tempMovement;

            switch (programNameVersion)
            {
                case ImportXlights3:
                    // These two keys are read by indexer, so a missing key throws
                    // KeyNotFoundException; a failed parse assigns the enum's zero value.
                    Enum.TryParse(dicParms["CHOICE_Curtain_Edge"], out tempCurtainEdge);
                    e_Curtain_Edge = tempCurtainEdge;
                    // Spaces become underscores so multi-word choice text can match
                    // underscore-joined enum member names.
                    Enum.TryParse(dicParms["CHOICE_Curtain_Effect"].Replace(' ', '_'), out tempMovement);
                    e_Movement = tempMovement;
                    string sTemp;
                    if (dicParms.TryGetValue("SLIDER_Curtain_Swag", out sTemp))
                        e_Swag_Width = Convert.ToInt32(sTemp);
                    if (dicParms.TryGetValue("SLIDER_Speed", out sTemp))
                        e_Speed = Convert.ToInt32(sTemp);
                    // FitToTime takes priority over the repeat checkbox; "0" counts as unchecked
                    // and any other present value as checked.
                    if (dicParms.TryGetValue("CHECKBOX_FitToTime", out sTemp) && sTemp != "0")
                        e_Repeat_Mode = RepeatMode.once_fit_to_duration;
                    else if (dicParms.TryGetValue("CHECKBOX_Curtain_Repeat", out sTemp) && sTemp != "0")
                        e_Repeat_Mode = RepeatMode.repeat_at_speed;
                    else
                        e_Repeat_Mode = RepeatMode.once_at_speed;
                    break;
            }
        }

        public override void ResetParms()
        {
            e_Curtain_Edge = CurtainEdge.center;
            e_Movement = CurtainMovement.open;
            e_Swag_Width = 3;
            e_Speed = 12;
            e_Repeat_Mode = RepeatMode.once_at_speed;
        }

        public override void ResetState(bool newEffect)
        {
            if (newEffect)
                state = 0;
        }

        public override void Render()
        {
            int xmain, ymain;
            int swagMax;
            int height = buffer.height;
            int width = buffer.width;
            // At 50 ms per frame this is 200; because state grows by e_Speed per frame, one pass
            // at speed 12 takes about 17 frames.
            int repeat_count = (1000 / TimerMilliseconds) * 10; // base repeat time on 10 seconds

            buffer.Clear();

            double denom;
            int i;

            switch (e_Curtain_Edge)
            {
                case CurtainEdge.top:
                case CurtainEdge.middle:
                case CurtainEdge.bottom:
                    // For top, middle and bottom edges the swag length scales with height and its
                    // values span the width; the width check avoids a swag on a one-column buffer.
                    swagMax = width > 1 ? e_Swag_Width * height / 40 : 0;
                    denom = (double)(width - 1) / (swagMax * swagMax);
                    break;
                default:
                    // Example: swag width 3 and width 40 give swagMax 3; with height 21, denom is
                    // 20/9 and SwagArray becomes 0, 2, 8. When swagMax is 0 the double division
                    // yields an unused non-finite value because the loop adds nothing.
                    swagMax = height > 1 ? e_Swag_Width * width / 40 : 0;
                    denom = (double)(height - 1) / (swagMax * swagMax);
                    break;
            }

            // The cache is keyed on length alone, so it is rebuilt only when swagMax changes.
            if (swagMax != SwagArray.Count)
            {
                SwagArray.Clear();
                for (i = 0; i < swagMax; ++i)
                    SwagArray.Add((int)(denom * i * i));
            }

            int MovementToDisplay;

            if (e_Movement == CurtainMovement.open || e_Movement == CurtainMovement.close)
            {
                if (e_Repeat_Mode == RepeatMode.once_fit_to_duration)
                {
                    // One pass stretched over the effect: travel grows in proportion to elapsed
                    // time.
                    double timeRatio = buffer.TimeRatio;
                    xmain = (int)(timeRatio * width);
                    ymain = (int)(timeRatio * height);
                }
                else if (e_Repeat_Mode == RepeatMode.once_at_speed
                    && state >= repeat_count)
                {
                    // A finished single pass holds the curtain at full travel.
                    xmain = width;
                    ymain = height;
                }
                else
                {
                    // Example: repeat_count 200, width 20, state 120 gives 120*21/200 = 12; using
                    // width+1 lets state 199 reach 20, the full width, before wrapping.
                    xmain = state % repeat_count * (width + 1) / repeat_count;
                    ymain = state % repeat_count * (height + 1) / repeat_count;
                }

                MovementToDisplay = (int)e_Movement;
            }
            else
            {
                if (e_Repeat_Mode == RepeatMode.once_fit_to_duration)
                {
                    // Two passes over the effect: each half of the timeline maps to travel from 0
                    // to full.
                    double timeline = buffer.TimeRatio;
                    if (timeline <= 0.5)
                    {
                        xmain = (int)(timeline * 2 * width);
                        ymain = (int)(timeline * 2 * height);
                    }
                    else
                    {
                        xmain = (int)((timeline - 0.5) * 2 * width);
                        ymain = (int)((timeline - 0.5) * 2 * height);
                    }
                }
                else if (e_Repeat_Mode == RepeatMode.once_at_speed
                    && state >= repeat_count * 2)
                {
                    // A finished pair of passes holds the curtain at zero travel.
                    xmain = ymain = 0;
                }
                else
                {
                    xmain = state % repeat_count * (width + 1) / repeat_count;
                    ymain = state % repeat_count * (height + 1) / repeat_count;
                }

                if (state == 0)
                {
                    // The first frame takes its direction from the parity of the movement's enum
                    // value.
                    MovementToDisplay = (int)e_Movement % 2;
                }
                else
                {
                    // Travel smaller than last frame's means the counter wrapped, so the direction
                    // flips and the curtain alternates between opening and closing.
                    if (xmain < LastCurtainLimit)
                        MovementToDisplay = 1 - LastCurtainDir;
                    else
                        MovementToDisplay = LastCurtainDir;
                }

                LastCurtainDir = MovementToDisplay;
                LastCurtainLimit = xmain;
            }

            if (MovementToDisplay == 0)
            {
                // Direction 0 measures travel from the far end: width 20 and travel 5 draw a
                // 15-column curtain, so it shrinks as travel grows.
                xmain = width - xmain;
                ymain = height - ymain;
            }

            switch (e_Curtain_Edge)
            {
                case CurtainEdge.left:
                    DrawCurtainHorizontal(true, xmain, width);
                    break;
                case CurtainEdge.center:
                    // Each side covers half the width, rounded up: width 21 and travel 10 give 5
                    // columns of 11 per side.
                    int xmainNew = (xmain + 1) / 2;
                    int xmaxNew = (width + 1) / 2;
                    DrawCurtainHorizontal(true, xmainNew, xmaxNew);
                    DrawCurtainHorizontal(false, xmainNew, xmaxNew);
                    break;
                case CurtainEdge.right:
                    DrawCurtainHorizontal(false, xmain, width);
                    break;
                case CurtainEdge.top:
                    DrawCurtainVertical(true, ymain, height);
                    break;
                case CurtainEdge.middle:
                    int ymainNew = (ymain + 1) / 2;
                    int ymaxNew = (height + 1) / 2;
                    DrawCurtainVertical(true, ymainNew, ymaxNew);
                    DrawCurtainVertical(false, ymainNew, ymaxNew);
                    break;
                case CurtainEdge.bottom:
                    DrawCurtainVertical(false, ymain, height);
                    break;
            }

            // Advanced after drawing, so the first frame always renders state 0.
            state += e_Speed;
        }

        /// <summary>
        /// Fills xmain solid columns and then the swag columns beyond them, stopping at xmax;
        /// LeftEdge true maps column x to buffer.width - x - 1, false to x. Colour comes from the
        /// blend at (xmain + swag length - 1 - x) / xmax: with xmain 10, 3 swag columns and xmax
        /// 20, column 0 reads 0.6, column 9 reads 0.15 and column 12 reads 0.
        /// </summary>
        void DrawCurtainHorizontal(bool LeftEdge, int xmain, int xmax)
        {
            int x, y, xPos;
            int i = xmain + SwagArray.Count() - 1;

            for (x = 0; x < xmain; ++x)
            {
                Color c = buffer.GetMultiColorBlend((double)(i - x) / xmax,false);
                xPos = LeftEdge ? buffer.width - x - 1 : x;
                for (y = 0; y < buffer.height; ++y)
                    buffer.SetColor(xPos, y, c);
            }
            for (i = 0; i < SwagArray.Count(); ++i)
            {
                x = xmain + i;
                // Keeps swag columns within xmax so the two halves of a center curtain do not
                // overlap.
                if (x >= xmax)
                    break;
                Color c = buffer.GetMultiColorBlend((double)(xmain + SwagArray.Count() - 1 - x) / xmax,false);
                if (LeftEdge)
                    xPos = buffer.width - x - 1;
                else
                    xPos = x;
                // Only rows with index above SwagArray[i] are filled, so successive swag columns
                // get shorter along the quadratic profile.
                for (y = buffer.height-1; y > SwagArray[i]; --y)
                    buffer.SetColor(xPos, y, c);
            }
        }

        /// <summary>
        /// Vertical counterpart of DrawCurtainHorizontal: topEdge true fills rows from row 0, false
        /// from the last row upward, with the same blend positions along y.
        /// </summary>
        void DrawCurtainVertical(bool topEdge, int ymain, int ymax)
        {
            int x, y, yPos;
            int i = ymain + SwagArray.Count() - 1;

            for (y = 0; y < ymain; ++y)
            {
                Color c = buffer.GetMultiColorBlend((double)(i - y) / ymax,false);
                yPos = topEdge ? y : buffer.height - y - 1;
                for (x = 0; x < buffer.width; ++x)
                    buffer.SetColor(x, yPos, c);
            }
            for (i = 0; i < SwagArray.Count(); ++i)
            {
                y = ymain + i;
                if (y >= ymax)
                    break;
                Color c = buffer.GetMultiColorBlend((double)(ymain + SwagArray.Count() - 1 - y) / ymax,false);
                if (topEdge)
                    yPos = y;
                else
                    yPos = buffer.height - y - 1;
                // Each swag row is narrowed by SwagArray[i] on both sides, so the curve is
                // symmetric about the centre.
                for (x = SwagArray[i]; x < buffer.width - SwagArray[i]; ++x)
                    buffer.SetColor(x, yPos, c);
            }
        }
    }
}

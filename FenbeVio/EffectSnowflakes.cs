/*
 * Animates falling snowflakes in the effect buffer, keeping each flake's position in FlakeList
 * from one frame to the next. Render rebuilds the list through RegenSnowflakes when it is empty or
 * when the count or type differs from the values last used to build it. Each frame it then moves
 * every flake along a shared direction angle bent by the flake's own left or right offset. A flake
 * that drops below zero respawns at the top, and x wraps around the width. The four settings are
 * saved and loaded as a separator-joined string and can be imported from a slider dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenbeVio
{
    sealed class EffectSnowflakes : EffectBaseLOR
    {
        /// <summary>
        /// Holds one flake's state. The position is kept as doubles so that sub-pixel steps add up
        /// across frames, and x and y round it to the nearest integer (ties to even) only for
        /// drawing.
        /// </summary>
        class SnowflakeClass
        {
            public double xPos;
            public double yPos;
            public double delta_angle;
            public int flaketype;

            public int x
            {
                get { return Convert.ToInt32(xPos); }
            }
            public int y
            {
                get { return Convert.ToInt32(yPos); }
            }

            public SnowflakeClass(int newX, int newY, int newType, int sign)
            {
                xPos = newX;
                yPos = newY;
                flaketype = newType;
                // The flake's path is offset by ±0.6 radians from the shared direction.
                // RegenSnowflakes alternates the sign, so neighbouring flakes drift opposite ways.
                delta_angle = sign * 0.6;
            }
        }

        /// <summary>
        /// -1 can never equal a valid count or type, so the first Render always regenerates the
        /// flakes.
        /// </summary>
        private int LastSnowflakeCount = -1;
        private int LastSnowflakeType = -1;
        private List<SnowflakeClass> FlakeList = new List<SnowflakeClass>();

        [IntRange(1, 20)]
        public Int32 e_SnowflakeCount { get; set; }

        [IntRange(0, 5)]
        public Int32 e_SnowflakeType { get; set; }

        [IntRange(-8, 8)]
        public Int32 e_Direction { get; set; }

        [IntRange(0, 50)]
        public Int32 e_Speed { get; set; }

        #region generic effect functions
        /// <summary>
        /// The fields are written in a fixed order, and String2Parms reads them back by the same
        /// positions, so any reordering must be made in both methods.
        /// </summary>
        public override string Parms2String()
        {
            return 
                e_SnowflakeCount.ToString() + parmsep +
                e_SnowflakeType.ToString() + parmsep +
                e_Direction.ToString() + parmsep +
                e_Speed.ToString();
        }

        public override void String2Parms(String parmString)
        {
            // Resetting first means missing trailing fields keep their defaults. For example, "3"
            // gives count 3, type 0, direction 0 and speed 12.
            ResetParms();
            String[] data = parmString.Split(parmsepch);
            if (data.Length > 0) e_SnowflakeCount = Convert.ToInt32(data[0]);
            if (data.Length > 1) e_SnowflakeType = Convert.ToInt32(data[1]);
            if (data.Length > 2) e_Direction = Convert.ToInt32(data[2]);
            if (data.Length > 3) e_Speed = Convert.ToInt32(data[3]);
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            string theValue;

            //		    0          1           2
            //01234567890123456789012345678901234567
            //Snowflakes-v01
            //    SLIDER_Snowflakes_Count = 5
            //    SLIDER_Snowflakes_Type = 0
            //    SLIDER_Speed = 10
            //
            //Snowstorm-v01
            //    SLIDER_Snowstorm_Count = 5
            //    SLIDER_Speed = 10

            switch (programNameVersion)
            {
                case ImportXlights3: //"Snowflakes-v1"
                    if (dicParms.TryGetValue("SLIDER_Snowflakes_Count", out theValue))
                    {
                        e_SnowflakeCount = Convert.ToInt32(theValue);
                    }

                    if (dicParms.TryGetValue("SLIDER_Snowflakes_Type", out theValue))
                    {
                        int tmpInt;
                        tmpInt = Convert.ToInt32(theValue);
                        // An imported type of 0 becomes 5 (a random shape for each flake), and any
                        // other value shifts down by one. For example, 3 becomes 2.
                        e_SnowflakeType = tmpInt == 0 ? 5 : tmpInt - 1;
                    }

                    if (dicParms.TryGetValue("SLIDER_Speed", out theValue))
                    {
                        // Rescales the imported speed with integer math. For example, 10 gives 50
                        // / 2 = 25, and 7 gives 35 / 2 = 17.
                        e_Speed = Convert.ToInt32(theValue) * 5 / 2;
                    }

                    // Only the presence of this key matters, not its value. When it is present,
                    // the fall is tilted fully to one side.
                    if (dicParms.TryGetValue("SLIDER_Snowstorm_Count", out theValue))
                    {
                        e_Direction = -8;
                    }
                    break;
            }
        }

        public override void ResetParms()
        {
            e_SnowflakeCount = 5;
            e_SnowflakeType = 0;
            e_Direction = 0;
            e_Speed = 12;
        }

        public override void ResetState(Boolean newEffect)
        {
            // Clearing only the type is enough, because the mismatch forces RegenSnowflakes on the
            // next Render.
            if (newEffect) LastSnowflakeType = -1;
        }
        #endregion

        public override void Render()
        {
            if (FlakeList.Count == 0 || e_SnowflakeCount != LastSnowflakeCount || e_SnowflakeType != LastSnowflakeType)
            {
                RegenSnowflakes();
            }

            buffer.Clear();
            int ht = buffer.height;
            int wd = buffer.width;

            // Maps direction -8..8 to a tilt of ±0.4π radians (±72°). At 0 the shared direction is
            // straight down.
            double angle = Math.PI * e_Direction / 20.0;

            double nextY = ht;

            for (int i = 0; i < FlakeList.Count; i++)
            {
                // The flake's own offset shrinks as speed rises. At speed 12 it is scaled by
                // 38/50, so 0.6 becomes 0.456, and at speed 50 it vanishes.
                double curr_angle = angle + FlakeList[i].delta_angle * (50 - e_Speed) / 50.0;

                FlakeList[i].xPos += e_Speed / 20.0 * 2 * Math.Sin(curr_angle);
                // Adding 1 to the cosine keeps the downward step at zero or above. At speed 12
                // with a curr_angle of 0.456, x gains about 0.53 and y drops about 1.14.
                FlakeList[i].yPos -= e_Speed / 20.0 * (Math.Cos(curr_angle) + 1);

                // regenerate snow flake that has floated below the bottom of the display.
                if (FlakeList[i].yPos < 0)
                {
                    FlakeList[i].xPos = random.Next(wd);
                    // A respawned flake restarts at y = ht, and each later respawn in the same
                    // frame starts one row higher.
                    FlakeList[i].yPos = nextY;
                    nextY++; // bump y value up for next snowflake, that way they come down one at a time instead of bunches
                }

                // wrap x values also
                if (FlakeList[i].xPos < 0) FlakeList[i].xPos += wd;
                // Wrapping adds or subtracts one width, which is enough because a single frame's
                // step is small. An x of exactly wd is left as is.
                if (FlakeList[i].xPos > wd) FlakeList[i].xPos -= wd;

                DrawFlake(FlakeList[i]);
            }
        }

        private void DrawFlake(SnowflakeClass flake)
        {
            // Palette color 0 fills each flake's centre, and color 1 draws its outline pixels.
            Color flakeColor = buffer.GetColor(0);
            Color outlineColor = buffer.GetColor(1);

            switch (flake.flaketype)
            {
                case 0: //point
                    buffer.CheckThenSetColor(flake.x, flake.y, flakeColor);
                    break;
                case 1: //open triangle
                    buffer.CheckThenSetColor(flake.x, flake.y, flakeColor);
                    buffer.CheckThenSetColor(flake.x - 1, flake.y, outlineColor);
                    buffer.CheckThenSetColor(flake.x + 1, flake.y, outlineColor);
                    buffer.CheckThenSetColor(flake.x, flake.y - 1, outlineColor);
                    buffer.CheckThenSetColor(flake.x, flake.y + 1, outlineColor);
                    break;
                case 2: //filled triangle
                    buffer.CheckThenSetColor(flake.x, flake.y, flakeColor);
                    // The horizontal or vertical pair is picked again on every frame, so this
                    // shape alternates between the two orientations.
                    if (random.Next(2) == 0)
                    {
                        buffer.CheckThenSetColor(flake.x - 1, flake.y, outlineColor);
                        buffer.CheckThenSetColor(flake.x + 1, flake.y, outlineColor);
                    }
                    else
                    {
                        buffer.CheckThenSetColor(flake.x, flake.y - 1, outlineColor);
                        buffer.CheckThenSetColor(flake.x, flake.y + 1, outlineColor);
                    }
                    break;
                case 3: //circle
                    buffer.CheckThenSetColor(flake.x, flake.y, flakeColor);
                    // Draws a plus sign whose four arms are two pixels long.
                    for (int i = 1; i <= 2; i++)
                    {
                        buffer.CheckThenSetColor(flake.x - i, flake.y, outlineColor);
                        buffer.CheckThenSetColor(flake.x + i, flake.y, outlineColor);
                        buffer.CheckThenSetColor(flake.x, flake.y - i, outlineColor);
                        buffer.CheckThenSetColor(flake.x, flake.y + i, outlineColor);
                    }
                    break;
                case 4: //starish
                    buffer.CheckThenSetColor(flake.x, flake.y, flakeColor);
                    buffer.CheckThenSetColor(flake.x - 1, flake.y, outlineColor);
                    buffer.CheckThenSetColor(flake.x + 1, flake.y, outlineColor);
                    buffer.CheckThenSetColor(flake.x, flake.y - 1, outlineColor);
                    buffer.CheckThenSetColor(flake.x, flake.y + 1, outlineColor);
                    // Adds eight pixels at knight-move offsets around the plus sign.
                    buffer.CheckThenSetColor(flake.x - 1, flake.y + 2, outlineColor);
                    buffer.CheckThenSetColor(flake.x + 1, flake.y + 2, outlineColor);
                    buffer.CheckThenSetColor(flake.x - 1, flake.y - 2, outlineColor);
                    buffer.CheckThenSetColor(flake.x + 1, flake.y - 2, outlineColor);
                    buffer.CheckThenSetColor(flake.x + 2, flake.y - 1, outlineColor);
                    buffer.CheckThenSetColor(flake.x + 2, flake.y + 1, outlineColor);
                    buffer.CheckThenSetColor(flake.x - 2, flake.y - 1, outlineColor);
                    buffer.CheckThenSetColor(flake.x - 2, flake.y + 1, outlineColor);
                    break;
            }
        }

        private void RegenSnowflakes()
        {
            // Records the settings used to build the list so that Render can detect a later
            // change.
            LastSnowflakeCount = e_SnowflakeCount;
            LastSnowflakeType = e_SnowflakeType;
            int ht = buffer.height;
            int wd = buffer.width;

            FlakeList.Clear();

            // total flakes is scaled to the number of pixels on the screen
            int numFlakes = Math.Max(e_SnowflakeCount * wd * ht / 600, 2);

            int next_sign = 1;

            // The flake count scales with area. For example, count 5 on a 20×50 buffer gives
            // 5·20·50/600 = 8 flakes, and count 1 on 10×10 gives 0, raised to the floor of 2.
            for (int j = 0; j < numFlakes; j++)
            {
                // Type 5 resolves to a fixed random shape 0..4 for each flake here, so DrawFlake
                // only ever sees 0..4.
                int tmpType = e_SnowflakeType >= 5 ? random.Next(5) : e_SnowflakeType;

                // Flakes start at random positions across the whole buffer rather than at the top,
                // so the first frame is already full.
                FlakeList.Add(new SnowflakeClass(random.Next(wd), random.Next(ht), tmpType, next_sign));

                next_sign *= -1;   // set flakes to go in pairs left and right (+ - + - + - + -)
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Empties the flake list before the base class disposes.
                FlakeList.Clear();
            }
            base.Dispose(disposing);
        }
    }
}

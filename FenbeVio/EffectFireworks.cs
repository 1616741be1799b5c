/*
 * Simulates bursts of particles that fly outward from points near the buffer's centre, are pulled
 * toward y = 0 and fade out. Each Render moves every live FireworkFlake and removes expired ones,
 * may add bursts according to e_Explosion_Rate and e_Rate_Change, then clears the buffer and plots
 * each flake at its rounded position in its fading colour. flakeList and firstTime carry state
 * between frames; ResetState clears them on a new effect, and on every call in all_at_beginning
 * mode. FireworkFlake holds one particle's position, velocity, brightness and age.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using LORDotNetShared;

namespace FenbeVio
{
    sealed class EffectFireworks : EffectBaseLOR
    {
        [IntRange(1, 95)]
        public int e_Explosion_Rate { get; set; }
        public FireworksRateChange e_Rate_Change { get; set; }
        [IntRange(1, 100)]
        public int e_Particles_in_Explosion { get; set; }
        [IntRange(1, 10)]
        public int e_Particle_Velocity { get; set; }
        [IntRange(1, 100)]
        public int e_Particle_Fade { get; set; }
        public FireworksPattern e_Explosion_Pattern { get; set; }

        private List<FireworkFlake> flakeList = new List<FireworkFlake>();
        /// <summary>
        /// Forces a burst on the first frame whatever the rate.
        /// </summary>
        private bool firstTime = true;

        public override string Parms2String()
        {
            return e_Explosion_Rate.ToString() + parmsep
                + e_Particles_in_Explosion.ToString() + parmsep
                + e_Particle_Velocity.ToString() + parmsep
                + e_Particle_Fade.ToString() + parmsep
                + e_Explosion_Pattern.ToString() + parmsep
                + e_Rate_Change.ToString();
        }

        public override void String2Parms(string parmString)
        {
            ResetParms();
            string[] p = parmString.Split(parmsepch);
            if (p.Length > 0)
                e_Explosion_Rate = Convert.ToInt32(p[0]);
            if (p.Length > 1)
                e_Particles_in_Explosion = Convert.ToInt32(p[1]);
            if (p.Length > 2)
                e_Particle_Velocity = Convert.ToInt32(p[2]);
            if (p.Length > 3)
                e_Particle_Fade = Convert.ToInt32(p[3]);
            FireworksPattern tempFP;
            if (p.Length > 4 && Enum.TryParse(p[4], out tempFP))
                e_Explosion_Pattern = tempFP;
            FireworksRateChange tempFRC;
            if (p.Length > 5 && Enum.TryParse(p[5], out tempFRC))
                e_Rate_Change = tempFRC;
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            string sTemp;
            switch (programNameVersion)
            {
                case ImportXlights3:
                    if (dicParms.TryGetValue("SLIDER_Fireworks_Number_Explosions", out sTemp))
                        e_Explosion_Rate = Math.Max(1, Convert.ToInt32(sTemp) / 4);
                    if (dicParms.TryGetValue("SLIDER_Fireworks_Count", out sTemp))
                        e_Particles_in_Explosion = Convert.ToInt32(sTemp);
                    if (dicParms.TryGetValue("SLIDER_Fireworks_Velocity", out sTemp))
                        e_Particle_Velocity = Convert.ToInt32(sTemp);
                    if (dicParms.TryGetValue("SLIDER_Fireworks_Fade", out sTemp))
                        e_Particle_Fade = Convert.ToInt32(sTemp);
                    break;
            }
        }

        public override void ResetParms()
        {
            e_Explosion_Rate = 10;
            e_Particles_in_Explosion = 50;
            e_Particle_Velocity = 2;
            e_Particle_Fade = 30;
            e_Explosion_Pattern = FireworksPattern.normal;
            e_Rate_Change = FireworksRateChange.continuous;
        }

        public override void ResetState(bool newEffect)
        {
            if (newEffect || e_Rate_Change == FireworksRateChange.all_at_beginning)
            {
                flakeList.Clear();
                firstTime = true;
            }
        }

        public override void Render()
        {
            int height = buffer.height;
            int width = buffer.width;
            int colorCount = buffer.ColorCount;

            foreach (FireworkFlake item in flakeList)
            {
                item.UpdatePosition();
            }
            flakeList.RemoveAll(item => item.HasExpired());

            // The rate acts as a per-frame percentage chance of a burst: 10 means roughly one
            // frame in ten.
            int explosionRate = e_Explosion_Rate;
            int explosions = 1;
            switch (e_Rate_Change)
            {
                case FireworksRateChange.increase:
                    // Ramps from 0 toward the configured rate as time passes: TimeRatio 0.5 and
                    // rate 10 give 5.
                    explosionRate = Convert.ToInt32(buffer.TimeRatio * e_Explosion_Rate);
                    break;
                case FireworksRateChange.decrease:
                    explosionRate = Convert.ToInt32((1 - buffer.TimeRatio) * e_Explosion_Rate);
                    break;
                case FireworksRateChange.all_at_beginning:
                    explosionRate = 0;
                    if (firstTime)
                        explosions = width * height * e_Explosion_Rate / 1024;
                    break;
            }

            if (firstTime || (explosionRate > 0 && random.Next(100) < explosionRate))
            {
                // Burst points fall in the middle half: width 20 gives x in 5..14; buffers
                // narrower than 4 use width/2, which is 0 for width 1.
                int x = width >= 4 ? random.Next(width / 2) + width / 4 : width / 2;
                int y = height >= 4 ? random.Next(height / 2) + height / 4 : height / 2;
                HSVValue hsv_temp = buffer.GetHSV(random.Next(colorCount));
                // A one-pixel-thin buffer gets particles along the line at three speeds each way:
                // velocity 2 gives speeds 0, 1 and 2.
                if (x == 0 || y == 0)
                {
                    for (int speed = 1; speed <= 3; ++speed)
                    {
                        int v1 = e_Particle_Velocity * speed / 3;
                        flakeList.Add(new FireworkFlake(x, y, -v1, hsv_temp, e_Particle_Fade, e_Explosion_Pattern));
                        flakeList.Add(new FireworkFlake(x, y, v1, hsv_temp, e_Particle_Fade, e_Explosion_Pattern));
                    }
                }
                else
                {
                    // Particle count scales with area, at least 2: a 20x20 buffer with 50
                    // particles gives 400*50/2000 = 10.
                    int particles = Math.Max(2, width * height * e_Particles_in_Explosion / 2000);
                    for (int i = 0; i < explosions; i++)
                    {
                        for (int p = 0; p < particles; ++p)
                        {
                            flakeList.Add(new FireworkFlake(x, y, e_Particle_Velocity,
                                hsv_temp, e_Particle_Fade, e_Explosion_Pattern));
                        }
                        // Later bursts on the same frame each get a fresh point and colour.
                        x = width >= 4 ? random.Next(width / 2) + width / 4 : width / 2;
                        y = height >= 4 ? random.Next(height / 2) + height / 4 : height / 2;
                        hsv_temp = buffer.GetHSV(random.Next(colorCount));
                    }
                }
                firstTime = false;
            }

            // Cleared every frame so only current positions are shown.
            buffer.Clear();
            foreach (FireworkFlake item in flakeList)
            {
                buffer.CheckThenSetHSV(item.GetX(), item.GetY(), item.hsv);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                flakeList.Clear();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// One particle: position and velocity in doubles, a brightness that falls each update, and
        /// an age counter driving the pull toward y = 0.
        /// </summary>
        private class FireworkFlake
        {
            private double x;
            private double y;
            private double dx;
            private double dy;
            private double fadeRate;
            private bool applyGravity;
            public HSVValue hsv;
            public int cycles;

            public FireworkFlake(int xStart, int yStart, double velocity,
                HSVValue hsvColor, int fadeSetting, FireworksPattern pattern)
            {
                x = xStart;
                y = yStart;
                // A burst on row 0 or column 0 moves along that line only, without gravity.
                if (yStart == 0)
                {
                    dx = velocity;
                    dy = 0;
                    applyGravity = false;
                }
                else if (xStart == 0)
                {
                    dx = 0;
                    dy = velocity;
                    applyGravity = false;
                }
                else
                {
                    double angle, magnitude;
                    switch (pattern)
                    {
                        case FireworksPattern.cross:
                            angle = Math.PI * random.Next(4) / 2; // up, left, down or right
                            break;
                        default:
                            angle = Math.PI * 2 * random.NextDouble(); // pic a random angle
                            break;
                    }
                    // A random fraction of the velocity spreads particles over a disc rather than
                    // a ring.
                    magnitude = velocity * random.NextDouble();
                    dx = magnitude * Math.Cos(angle);
                    dy = magnitude * Math.Sin(angle);
                    applyGravity = true;
                }
                cycles = 0;
                hsv = hsvColor;
                // Every particle starts at full brightness whatever the colour's original value.
                hsv.value = 1;
                // Fade 30 lowers brightness by 1/30 per update, so a particle expires after about
                // 31 updates.
                fadeRate = 1d / fadeSetting;
            }

            public void UpdatePosition()
            {
                //arbitrary kinetic formula
                x += dx;
                y += dy;
                if (applyGravity)
                {
                    // The pull grows with age: at cycles 1000 it is 0.1 per update, and it
                    // accumulates because y keeps the earlier drops.
                    y -= cycles * cycles / 10e6;
                }
                cycles += 20;
                hsv.value -= fadeRate;
            }

            public bool HasExpired()
            {
                // cycles reaches 10000 after 500 updates; leaving through the x or y zero edge or
                // fading below zero also expires a particle.
                return cycles >= 10000 || y < 0 || x < 0 || hsv.value < 0;
            }

            public int GetX()
            {
                // Convert.ToInt32 rounds to the nearest integer, with halves going to even, rather
                // than truncating.
                return Convert.ToInt32(x);
            }

            public int GetY()
            {
                return Convert.ToInt32(y);
            }
        }
    }
}

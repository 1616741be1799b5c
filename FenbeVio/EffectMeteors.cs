/*
 * Animates meteors that appear at random and travel across the buffer with fading tails,
 * optionally swinging sideways. Linear modes start them along an edge, implode starts them beyond
 * the corners and explode starts them at the centre. Render turns speed into a whole-pixel step
 * mspeed with a carried remainder, then calls one mode-specific renderer. That renderer spawns new
 * meteors, draws and moves every live one, and drops those that have left the buffer. Linear
 * meteors live in meteors and radial ones in meteorsRadial; both lists persist between frames and
 * are emptied whenever state is zero.
 */
using LORDotNetShared;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenbeVio {
    internal sealed class EffectMeteors : EffectBaseLOR {
        /// <summary>
        /// Spawn probability denominator: each candidate position spawns a meteor with chance
        /// e_Meteor_Count / 400 per frame, so a count of 10 gives 2.5%.
        /// </summary>
        private const int MaxCountProb = 400;

        public MeteorsColorScheme e_Color_Scheme { get; set; }
        [IntRange(1, 100)]
        public int e_Meteor_Count { get; set; }
        [IntRange(1, 100)]
        public int e_Tail_Length { get; set; }
        public MeteorsType e_Meteors_Effect { get; set; }
        [IntRange(0, 20)]
        public int e_Swirl_Intensity { get; set; }
        [IntRange(0, 50)]
        public int e_Speed { get; set; }

        /// <summary>
        /// Order (scheme, count, tail, effect, swirl, speed) must match the indices String2Parms
        /// reads.
        /// </summary>
        public override string Parms2String() {
            return e_Color_Scheme.ToString() + parmsep
                + e_Meteor_Count.ToString() + parmsep
                + e_Tail_Length.ToString() + parmsep
                + e_Meteors_Effect.ToString() + parmsep
                + e_Swirl_Intensity.ToString() + parmsep
                + e_Speed.ToString();
        }

        public override void String2Parms(string parmString) {
            ResetParms();
            string[] parms = parmString.Split(parmsepch);
            // A failed TryParse still assigns, leaving the enum's zero value rather than the reset
            // default; the effect type below behaves the same way. Numeric fields throw on
            // non-numeric text.
            if (parms.Length > 0) {
                MeteorsColorScheme tmpMCS;
                Enum.TryParse<MeteorsColorScheme>(parms[0], out tmpMCS);
                e_Color_Scheme = tmpMCS;
            }
            if (parms.Length > 1) {
                e_Meteor_Count = Convert.ToInt32(parms[1]);
            }
            if (parms.Length > 2) {
                e_Tail_Length = Convert.ToInt32(parms[2]);
            }
            if (parms.Length > 3) {
                MeteorsType mt;
                Enum.TryParse<MeteorsType>(parms[3], out mt);
                e_Meteors_Effect = mt;
            }
            if (parms.Length > 4) {
                e_Swirl_Intensity = Convert.ToInt32(parms[4]);
            }
            if (parms.Length > 5) {
                e_Speed = Convert.ToInt32(parms[5]);
            }
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms) {
            switch (programNameVersion) {
                case ImportXlights3:
                    // Both CHOICE keys are read with the indexer, so they must be present or
                    // KeyNotFoundException is thrown. Unknown values leave the current setting.
                    switch (dicParms["CHOICE_Meteors_Type"]) {
                        case "Rainbow":
                            e_Color_Scheme = MeteorsColorScheme.rainbow;
                            break;
                        case "Range":
                            e_Color_Scheme = MeteorsColorScheme.range;
                            break;
                        case "Palette":
                            e_Color_Scheme = MeteorsColorScheme.palette;
                            break;
                    }

                    switch (dicParms["CHOICE_Meteors_Effect"]) {
                        case "Down": e_Meteors_Effect = MeteorsType.down; break;
                        case "Up": e_Meteors_Effect = MeteorsType.up; break;
                        case "Left": e_Meteors_Effect = MeteorsType.left; break;
                        case "Right": e_Meteors_Effect = MeteorsType.right; break;
                        case "Implode": e_Meteors_Effect = MeteorsType.implode; break;
                        case "Explode": e_Meteors_Effect = MeteorsType.explode; break;
                        case "Icicles": e_Meteors_Effect = MeteorsType.icicles; break;
                    }

                    string tmpS;
                    if (dicParms.TryGetValue("SLIDER_Meteors_Count", out tmpS)) {
                        e_Meteor_Count = Convert.ToInt32(tmpS);
                    }
                    if (dicParms.TryGetValue("SLIDER_Meteors_Length", out tmpS)) {
                        e_Tail_Length = Convert.ToInt32(tmpS);
                    }
                    if (dicParms.TryGetValue("SLIDER_Meteors_Swirl_Intensity", out tmpS)) {
                        e_Swirl_Intensity = Convert.ToInt32(tmpS);
                    }
                    if (dicParms.TryGetValue("SLIDER_Speed", out tmpS)) {
                        // xLights speed is rescaled by 5/2 with integer division, so 10 becomes 25
                        // and 5 becomes 12.
                        e_Speed = Convert.ToInt32(tmpS) * 5 / 2;
                    }
                    break;
                case ImportLOR2017:
                case ImportLOR2018:
                case ImportLOR:
                    break;
            }
        }


        /// <summary>
        /// Frame index this effect offers for its thumbnail.
        /// </summary>
        public override int RecommendedThumbnailFrame { get { return 6; } }

        public override void ResetParms() {
            e_Color_Scheme = MeteorsColorScheme.rainbow;
            e_Meteor_Count = 10;
            e_Tail_Length = 25;
            e_Meteors_Effect = MeteorsType.down;
            e_Swirl_Intensity = 0;
            e_Speed = 12;
        }

        /// <summary>
        /// Linear meteors persist across frames and are cleared when state is zero and on dispose.
        /// </summary>
        List<MeteorClass> meteors = new List<MeteorClass>();
        List<MeteorRadialClass> meteorsRadial = new List<MeteorRadialClass>();
        /// <summary>
        /// lastState and remainder carry the tenths of a pixel not yet moved, so fractional speeds
        /// accumulate instead of being lost.
        /// </summary>
        long lastState = 0;
        int remainder = 0;
        int mspeed = 0;

        /// <summary>
        /// Zeroing state makes the next Render clear both meteor lists and the speed remainder.
        /// </summary>
        public override void ResetState(bool newEffect) {
            if (newEffect) {
                state = 0;
            }
        }
        int BufferHt;
        int BufferWi;
        int colorcnt;
        HSVValue hsv0;
        HSVValue hsv1;
        int state;

        public override void Render() {
            BufferHt = buffer.height;
            BufferWi = buffer.width;
            hsv0 = buffer.GetHSV(0);
            hsv1 = buffer.GetHSV(1);
            colorcnt = buffer.ColorCount;

            buffer.Clear();

            // state is zero only before the first frame of a new effect, because it then grows by
            // speed. At speed 0 it stays zero and the lists are cleared every frame.
            if (state == 0) {
                meteors.Clear();
                meteorsRadial.Clear();
                lastState = 0;
                remainder = 0;
            }
            state += e_Speed;
            // state - lastState always equals e_Speed here, so the step is (speed + remainder) /
            // 10. Example with speed 12: 12 moves 1 and keeps 2, then 14, 16 and 18 move 1 each,
            // and 20 moves 2 and keeps 0. That averages 1.2 pixels per frame.
            int mspeedX10 = (int)(state - lastState) + remainder;
            lastState = state;
            mspeed = mspeedX10 / 10;
            remainder = mspeedX10 - (mspeed * 10);

            switch (e_Meteors_Effect) {
                case MeteorsType.down:
                case MeteorsType.up:
                    RenderMeteorsVertical();
                    break;
                case MeteorsType.left:
                case MeteorsType.right:
                    RenderMeteorsHorizontal();
                    break;
                case MeteorsType.implode:
                    RenderMeteorsImplode();
                    break;
                case MeteorsType.explode:
                    RenderMeteorsExplode();
                    break;
                case MeteorsType.icicles:
                    RenderIcicleDrip();
                    break;
            }
        }

        /// <summary>
        /// Rainbow picks a fresh random hue for every tail pixel on every frame. Other schemes
        /// reuse the head colour.
        /// </summary>
        private HSVValue GetTailColor(HSVValue headcolor) {
            switch (e_Color_Scheme) {
                case MeteorsColorScheme.rainbow:
                    return buffer.GetRandomHue();
            }
            return headcolor;
        }

        /// <summary>
        /// The head colour is fixed once, when the meteor spawns. Range picks between buffer
        /// colours 0 and 1, rainbow picks a random hue, and palette or anything else picks a random
        /// buffer colour.
        /// </summary>
        private HSVValue GetHeadColor() {
            switch (e_Color_Scheme) {
                case MeteorsColorScheme.range:
                    return buffer.GetColorInRange(hsv0, hsv1);
                case MeteorsColorScheme.rainbow:
                    return buffer.GetRandomHue();
                default:
                    return buffer.GetHSV(random.Next(colorcnt));
            }
        }

        private void RenderMeteorsVertical() {
            // Tail length scales with height but levels off. Height 20 and length 25 give
            // 20×25/100 + 1 = 6 pixels, and the +1 keeps at least one pixel.
            int TailLength = BufferHt * e_Tail_Length / (BufferHt + 80) + 1;
            // Each column independently may spawn a meteor at row BufferHt - 1.
            for (int x = 0; x < BufferWi; x++) {
                if (random.Next(MaxCountProb) < e_Meteor_Count) {
                    MeteorClass newMeteor = new MeteorClass();
                    newMeteor.x = x;
                    newMeteor.y = BufferHt - 1;
                    newMeteor.hsv = GetHeadColor();
                    meteors.Add(newMeteor);
                }
            }
            int MeteorCnt = 0;
            foreach (MeteorClass mc in meteors) {
                MeteorCnt += 1;
                for (int yt = 0; yt < TailLength; yt++) {
                    HSVValue hsv = GetTailColor(mc.hsv);
                    hsv.value *= (1.0 - ((double)yt / TailLength));
                    // The swirl angle follows the head's row plus a small term from the meteor's
                    // list position, so meteors swing as they move and neighbours are out of
                    // phase. The amplitude is swirl × width / 80.
                    double angle = (mc.y / 5.0) + (MeteorCnt / 100.0);
                    int offsetx = (int)(e_Swirl_Intensity * ((double)(BufferWi) / 80) * Math.Sin(angle));
                    int swirlx = mc.x + offsetx;
                    // Tail pixels lie at higher y behind the head and dim linearly, from full at
                    // the head to near zero at the end. Coordinates may fall outside the buffer
                    // and are passed to CheckThenSetHSV as they are.
                    int yc = mc.y + yt;

                    if (e_Meteors_Effect == MeteorsType.up) {
                        // Up reuses the downward motion and reflects y about the buffer height.
                        yc = BufferHt - yc;
                    }
                    buffer.CheckThenSetHSV(swirlx, yc, hsv);
                }
                // Moving after drawing means a new meteor is first shown at its spawn row.
                mc.y -= mspeed;
            }
            // A meteor is removed only once its whole tail has passed below row 0.
            meteors.RemoveAll(item => item.y + TailLength < 0);
        }

        private void RenderMeteorsHorizontal() {
            // Horizontal counterpart of the vertical renderer. Meteors spawn in the last column
            // and move toward x 0 with tails trailing to higher x; they swirl vertically, and
            // right mirrors x.
            int TailLength = BufferWi * e_Tail_Length / (BufferWi + 80) + 1;
            for (int y = 0; y < BufferHt; y++) {
                if (random.Next(MaxCountProb) < e_Meteor_Count) {
                    MeteorClass newMeteor = new MeteorClass();
                    newMeteor.x = BufferWi - 1;
                    newMeteor.y = y;
                    newMeteor.hsv = GetHeadColor();
                    meteors.Add(newMeteor);
                }
            }
            int MeteorCnt = 0;
            foreach (MeteorClass mc in meteors) {
                MeteorCnt += 1;
                for (int xt = 0; xt < TailLength; xt++) {
                    HSVValue hsv = GetTailColor(mc.hsv);
                    hsv.value *= (1.0 - ((double)xt / TailLength));
                    double angle = (mc.x / 5.0) + (MeteorCnt / 100.0);
                    int offsety = (int)(e_Swirl_Intensity * ((double)(BufferHt) / 80) * Math.Sin(angle));
                    int xc = mc.x + xt;
                    int swirly = mc.y + offsety;

                    if (e_Meteors_Effect == MeteorsType.right) {
                        xc = BufferWi - xc;
                    }
                    buffer.CheckThenSetHSV(xc, swirly, hsv);
                }
                mc.x -= mspeed;
            }
            meteors.RemoveAll(item => item.x + TailLength < 0);
        }

        private void RenderMeteorsImplode() {
            // Radial modes size tails from half the buffer diagonal instead of from one side.
            double halfdiag = buffer.DiagLen / 2.0;
            int TailLength = Convert.ToInt32(halfdiag * e_Tail_Length / (halfdiag + 80.0) + 1.0);
            int midpointx = BufferWi / 2;
            int midpointy = BufferHt / 2;
            // Spawn trials run width + height times per frame.
            for (int x = 0; x < (BufferHt + BufferWi); x++) {
                if (random.Next(MaxCountProb) < e_Meteor_Count) {
                    // Imploding meteors start beyond the half-diagonal so their tails enter from
                    // outside the buffer.
                    meteorsRadial.Add(new MeteorRadialClass(this, halfdiag + TailLength));
                }
            }
            foreach (MeteorRadialClass mrc in meteorsRadial) {
                double vx = Math.Cos(mrc.angle);
                double vy = Math.Sin(mrc.angle);
                for (int c = 0; c < TailLength; c++) {
                    HSVValue hsv = GetTailColor(mrc.hsv);
                    double cc = c;
                    hsv.value *= (1.0 - (cc / TailLength));
                    // Tail pixels lie farther from the centre than the head. Points within 1 of
                    // the centre are skipped.
                    double dd = cc + mrc.distance;
                    if (dd > 1) {
                        int x = (int)(midpointx - vx * dd);
                        int y = (int)(midpointy - vy * dd);
                        buffer.CheckThenSetHSV(x, y, hsv);
                    }
                }
                mrc.distance -= mspeed;
                // Each frame the direction turns by swirl × 0.01 radians, bending straight rays
                // into spirals.
                mrc.angle += e_Swirl_Intensity * 0.01;
            }
            // A meteor is removed once its tail end has passed through the centre.
            meteorsRadial.RemoveAll(item => item.distance < -TailLength);
        }

        private void RenderMeteorsExplode() {
            double halfdiag = buffer.DiagLen / 2.0;
            int TailLength = Convert.ToInt32(halfdiag * e_Tail_Length / (halfdiag + 80.0) + 1.0);
            int midpointx = BufferWi / 2;
            int midpointy = BufferHt / 2;
            for (int x = 0; x < (BufferHt + BufferWi); x++) {
                if (random.Next(MaxCountProb) < e_Meteor_Count) {
                    meteorsRadial.Add(new MeteorRadialClass(this, 0));
                }
            }
            foreach (MeteorRadialClass mrc in meteorsRadial) {
                double vx = Math.Cos(mrc.angle);
                double vy = Math.Sin(mrc.angle);
                for (int c = 0; c < TailLength; c++) {
                    // cnt counts frames since spawn, so the tail grows one pixel per frame instead
                    // of appearing at full length.
                    if (c < mrc.cnt) {
                        HSVValue hsv = GetTailColor(mrc.hsv);
                        double cc = c;
                        // Brightness rises toward the outer end, so the pixel at c = 0 is dark and
                        // the last one is brightest.
                        hsv.value *= (cc / TailLength);
                        int x = (int)(midpointx + vx * (cc + mrc.distance));
                        int y = (int)(midpointy + vy * (cc + mrc.distance));
                        buffer.CheckThenSetHSV(x, y, hsv);
                    }
                }
                mrc.distance += mspeed;
                mrc.angle += e_Swirl_Intensity * 0.01;
                mrc.cnt += 1;
            }
            // A meteor is removed once its inner end is a full tail length beyond the
            // half-diagonal.
            meteorsRadial.RemoveAll(item => item.distance > halfdiag + TailLength);
        }

        private void RenderIcicleDrip() {
            // Like the downward mode, but each meteor gets a random cutoff h in [0, 2×height/3),
            // and rows below h are not drawn.
            int TailLength = BufferHt * e_Tail_Length / (BufferHt + 80) + 1;
            for (int x = 0; x < BufferWi; x++) {
                if (random.Next(MaxCountProb) < e_Meteor_Count) {
                    MeteorClass newMeteor = new MeteorClass();
                    newMeteor.x = x;
                    newMeteor.y = BufferHt - 1;
                    newMeteor.h = random.Next(BufferHt * 2) / 3;
                    newMeteor.hsv = GetHeadColor();
                    meteors.Add(newMeteor);
                }
            }
            int MeteorCnt = 0;
            foreach (MeteorClass mc in meteors) {
                MeteorCnt += 1;
                for (int yt = 0; yt < TailLength; yt++) {
                    HSVValue hsv;
                    if (yt == 0) {
                        hsv = mc.hsv;
                    } else {
                        hsv = mc.hsv;
                        // Tail pixels within h - y of the head keep the head colour. Farther ones
                        // become grey at value 0.4.
                        if (yt <= mc.h - mc.y) {
                            hsv = mc.hsv;
                        } else {
                            hsv.value = 0.4;
                            hsv.hue = 0.0;
                            hsv.saturation = 0.0;
                        }
                    }
                    double angle = (mc.y / 5.0) + (MeteorCnt / 100.0);
                    int offsetx = (int)(e_Swirl_Intensity * (BufferWi / 80.0) * Math.Sin(angle));
                    int swirlx = mc.x + offsetx;
                    int ytc = mc.y + yt;

                    if (e_Meteors_Effect == MeteorsType.up) {
                        ytc = BufferHt - ytc;
                    }
                    // Nothing is drawn below the cutoff row, so each drip stops at its own height.
                    if (ytc >= mc.h) {
                        buffer.CheckThenSetHSV(swirlx, ytc, hsv);
                    }
                }
                mc.y -= mspeed;
            }
            // A drip is kept until y has fallen below -h.
            meteors.RemoveAll(item => item.y < -item.h);
        }

        /// <summary>
        /// Empties both lists on an explicit dispose before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                meteors.Clear();
                meteorsRadial.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// One linear meteor: head position, head colour and h, a cutoff row that only the icicle
        /// mode uses.
        /// </summary>
        private class MeteorClass {
            public int x;
            public int y;
            public HSVValue hsv;
            public int h;
        }

        private class MeteorRadialClass {
            public double angle;
            public double distance;
            public HSVValue hsv;
            /// <summary>
            /// Frames since spawn. It starts at 1, so an explode meteor lets one tail position
            /// through on its first frame.
            /// </summary>
            public int cnt = 1;

            public MeteorRadialClass(EffectMeteors m, double newDistance) {
                distance = newDistance;
                hsv = m.GetHeadColor();
                // On a one-row buffer the angle is 0 or π, and on a one-column buffer it is ±π/2,
                // so meteors stay on the only line. Otherwise the angle is uniform over a full
                // circle.
                if (m.BufferHt == 1) {
                    angle = random.Next(2) * Math.PI;
                } else if (m.BufferWi == 1) {
                    angle = random.Next(2) * Math.PI - (Math.PI / 2);
                } else {
                    angle = random.NextDouble() * 2.0 * Math.PI;
                }
            }
        }
    }
}

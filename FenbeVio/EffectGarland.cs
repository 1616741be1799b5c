/*
 * Draws garlands that fall in one at a time from one edge of the buffer and pile up against the
 * opposite edge, running along rows or along columns. Render advances a fractional state by speed
 * each frame and turns it into GarlandsState. Each garland index subtracts its own lag from that
 * value and is clamped at its resting line. AdjustForGarlandType bends each garland into a shape
 * by adding a bump that depends on position. ResetState must zero state when a new effect starts
 * so that the drop begins again.
 */
using LORDotNetShared;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace FenbeVio {
    internal sealed class EffectGarland : EffectBaseLOR {
        /// <summary>
        /// Selects the bump pattern in AdjustForGarlandType. 0 gives a straight line, and values
        /// above 4 also fall through unchanged.
        /// </summary>
        [IntRange(0, 4)]
        public int e_GarlandType { get; set; }
        public GarlandFill e_Garland_Fill { get; set; }
        /// <summary>
        /// Extra gap between successive garlands. Render uses Spacing + 2 as the step, so 0 still
        /// leaves garlands two units apart.
        /// </summary>
        [IntRange(0, 100)]
        public int e_Spacing { get; set; }
        public RepeatMode e_Repeat_Mode { get; set; }
        [IntRange(0, 50)]
        public int e_Speed { get; set; }

        /// <summary>
        /// Field order here (type, spacing, repeat, speed, fill) must match the indices
        /// String2Parms reads. Enums are written by name.
        /// </summary>
        public override string Parms2String() {
            return e_GarlandType.ToString() + parmsep
                + e_Spacing.ToString() + parmsep
                + e_Repeat_Mode.ToString() + parmsep
                + e_Speed.ToString() + parmsep
                + e_Garland_Fill.ToString();
        }

        public override void String2Parms(string parmString) {
            // Resetting first means a short string only overrides its leading fields, and the rest
            // keep their defaults. Convert.ToInt32 throws on non-numeric text, while a bad enum
            // name fails TryParse and the field keeps its default.
            ResetParms();
            string[] parms = parmString.Split(parmsepch);
            if (parms.Length > 0) {
                e_GarlandType = Convert.ToInt32(parms[0]);
            }
            if (parms.Length > 1) {
                e_Spacing = Convert.ToInt32(parms[1]);
            }
            RepeatMode rm;
            if (parms.Length > 2 && Enum.TryParse<RepeatMode>(parms[2], out rm)) {
                e_Repeat_Mode = rm;
            }
            if (parms.Length > 3) {
                e_Speed = Convert.ToInt32(parms[3]);
            }
            GarlandFill gf;
            if (parms.Length > 4 && Enum.TryParse<GarlandFill>(parms[4], out gf)) {
                e_Garland_Fill = gf;
            }
        }
        /// <summary>
        /// From xLights only type, spacing and speed are copied, each only when its key is present.
        /// The LOR variants change nothing.
        /// </summary>
        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms) {
            switch (programNameVersion) {
                case ImportXlights3:
                    string sVal;
                    if (dicParms.TryGetValue("SLIDER_Garlands_Type", out sVal)) {
                        e_GarlandType = Convert.ToInt32(sVal);
                    }
                    if (dicParms.TryGetValue("SLIDER_Garlands_Spacing", out sVal)) {
                        e_Spacing = Convert.ToInt32(sVal);
                    }
                    if (dicParms.TryGetValue("SLIDER_Speed", out sVal)) {
                        e_Speed = Convert.ToInt32(sVal);
                    }
                    // e_Repeat_Mode not imported
                    break;
                case ImportLOR2017:
                case ImportLOR2018:
                case ImportLOR:
                    break;
            }
        }


        public override void ResetParms() {
            e_GarlandType = 0;
            e_Spacing = 0;
            e_Repeat_Mode = RepeatMode.once_at_speed;
            e_Speed = 12;
            e_Garland_Fill = GarlandFill.bottom_to_top;
        }
        /// <summary>
        /// Only a new effect restarts the drop; otherwise state carries on from the previous frame.
        /// </summary>
        public override void ResetState(bool newEffect) {
            if (newEffect) {
                state = 0;
            }
        }

        /// <summary>
        /// Running distance, grown by Speed × extent / 50 per frame. Example: height 10 and speed
        /// 12 add 2.4 per frame.
        /// </summary>
        double state;
        public override void Render() {
            int GarlandsState;
            int BufferHt = buffer.height;
            int BufferWi = buffer.width;

            buffer.Clear();

            int steps = Math.Max(1, e_Spacing + 2);

            switch (e_Garland_Fill) {
                case GarlandFill.bottom_to_top:
                case GarlandFill.top_to_bottom:
                    state = state + e_Speed * BufferHt / 50.0;
                    // limit is the state value of one full cycle, four times the travel needed for
                    // every garland to land. Example: height 10 and spacing 0 give steps 2 and
                    // limit 80.
                    int limit = Math.Max(1, BufferHt * steps * 4);
                    if (e_Repeat_Mode == RepeatMode.once_fit_to_duration) {
                        // Fit-to-duration ignores state and maps elapsed time linearly. With limit
                        // 80 and height 10, TimeRatio 0 gives 40/4 + 10 = 20 and TimeRatio 1 gives
                        // 10.
                        GarlandsState = (int)(Math.Max(0, limit - BufferHt * 4) * (1.0 - buffer.TimeRatio)) / 4 + BufferHt;
                        Trace.WriteLine("Garland.Render GarlandsState=" + GarlandsState + " limit=" + limit);
                    } else {
                        // Play once: after one cycle, a GarlandsState of 0 pushes every garland to
                        // its resting line.
                        if (e_Repeat_Mode == RepeatMode.once_at_speed && state >= limit) {
                            GarlandsState = 0;
                        } else {
                            // Looping counts down from limit/4 and wraps. With limit 80, state 0
                            // gives 20 and state 2.4 gives 78/4 = 19.
                            GarlandsState = (limit - (int)((long)state % limit)) / 4;
                        }
                    }
                    for (int y = 0; y < BufferHt; y++) {
                        // Garland y lags y × steps behind the lead, and barrier is where it comes
                        // to rest. Example with GarlandsState 20, steps 2 and height 10: y 6 has
                        // mvar 8 and barrier 3, so it is drawn at row 8. y 5 has mvar 10 and is
                        // not yet visible.
                        int mvar = GarlandsState - y * steps;
                        int barrier = BufferHt - y - 1;
                        // The blend fraction grows with the garland index, from 0 for the first
                        // garland toward 1 for the last.
                        double intensity = (double)y / BufferHt;
                        for (int x = 0; x < BufferWi; x++) {
                            int adjmvar = AdjustForGarlandType(mvar, x);
                            // Clamping at the barrier keeps a landed garland parked there instead
                            // of moving past it.
                            if (adjmvar < barrier) {
                                adjmvar = barrier;
                            }
                            // Positions at or beyond the extent belong to garlands still off the
                            // buffer and are skipped.
                            if (adjmvar < BufferHt) {
                                if (e_Garland_Fill == GarlandFill.top_to_bottom) {
                                    // Mirroring the row turns the same fall into a top-to-bottom
                                    // fill.
                                    adjmvar = BufferHt - adjmvar - 1;
                                }
                                buffer.SetColorBlend(x, adjmvar, intensity);
                            }
                        }
                    }
                    break;
                case GarlandFill.left_to_right:
                case GarlandFill.right_to_left:
                    state = state + e_Speed * BufferWi / 50.0;
                    limit = Math.Max(1, BufferWi * steps * 4);
                    if (e_Repeat_Mode == RepeatMode.once_fit_to_duration) {
                        GarlandsState = (int)(Math.Max(0, limit - BufferWi * 4) * (1.0 - buffer.TimeRatio)) / 4 + BufferWi;
                        Trace.WriteLine("Garland.Render GarlandsState=" + GarlandsState + " limit=" + limit);
                    } else {
                        if (e_Repeat_Mode == RepeatMode.once_at_speed && state >= limit) {
                            GarlandsState = 0;
                        } else {
                            GarlandsState = (limit - (int)((long)state % limit)) / 4;
                        }
                    }
                    // Same algorithm as the vertical case with x and y swapped, using width as the
                    // extent. right_to_left mirrors the column.
                    for (int x = 0; x < BufferWi; x++) {
                        int mvar = GarlandsState - x * steps;
                        int barrier = BufferWi - x - 1;
                        double intensity = (double)x / BufferWi;
                        for (int y = 0; y < BufferHt; y++) {
                            int adjmvar = AdjustForGarlandType(mvar, y);
                            if (adjmvar < barrier) {
                                adjmvar = barrier;
                            }
                            if (adjmvar < BufferWi) {
                                if (e_Garland_Fill == GarlandFill.right_to_left) {
                                    adjmvar = BufferWi - adjmvar - 1;
                                }
                                buffer.SetColorBlend(adjmvar, y, intensity);
                            }
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Returns movementVar plus a bump chosen by the lateral position modulo a period, which
        /// shifts that point farther from its resting line. Type 1 adds 0,1,2,1,0 across each five
        /// positions and type 2 doubles that. Type 3 adds 0,2,4,6,4,2 over six positions, and type
        /// 4 adds 0,2,0,2,0.
        /// </summary>
        private int AdjustForGarlandType(int movementVar, int lateralVar) {
            int retVal = movementVar;
            switch (e_GarlandType) {
                case 0:
                    break;
                case 1:
                    switch (lateralVar % 5) {
                        case 2:
                            retVal = retVal + 2;
                            break;
                        case 1:
                        case 3:
                            retVal = retVal + 1;
                            break;
                    }
                    break;
                case 2:
                    switch (lateralVar % 5) {
                        case 2: retVal = retVal + 4; break;
                        case 1:
                        case 3: retVal = retVal + 2; break;
                    }
                    break;
                case 3:
                    switch (lateralVar % 6) {
                        case 3: retVal = retVal + 6; break;
                        case 2:
                        case 4: retVal = retVal + 4; break;
                        case 1:
                        case 5: retVal = retVal + 2; break;
                    }
                    break;
                case 4:
                    switch (lateralVar % 5) {
                        case 1:
                        case 3: retVal = retVal + 2; break;
                    }
                    break;
            }
            return retVal;
        }
    }
}

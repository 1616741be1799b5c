/*
 * Draws a rotating pinwheel on every frame. Each arm is drawn with GDI+ as a filled closed curve
 * on a temporary bitmap the size of the buffer, and the bitmap is then loaded into the buffer. The
 * arms are spaced evenly around a movable centre, and their length, width and bend are scaled from
 * the settings. Color comes from either one palette entry per arm or a gradient from color 0 to
 * color 1. The rotation angle persists across frames, is advanced after drawing by the speed, and
 * is zeroed by ResetState for a new effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FenbeVio
{

    sealed class EffectPinwheel : EffectBaseLOR
    {
        /// <summary>
        /// The current rotation in radians. It carries over between frames.
        /// </summary>
        private double angle = 0;

        [IntRange(1, 10)]
        public Int32 e_Number_of_Arms { get; set; }

        [IntRange(1, 10)]
        public Int32 e_Arm_Width { get; set; }

        [IntRange(1, 200)]
        public Int32 e_Arm_Length { get; set; }

        [IntRange(-10, 10)]
        public Int32 e_Arm_Bend { get; set; }

        public PinwheelColorMode e_Color_Mode { get; set; }

        public Boolean e_CCW { get; set; }

        [IntRange(0, 50)]
        public Int32 e_Speed { get; set; }

        [IntRange(-50, 50)]
        public Int32 e_Left_Right { get; set; }

        [IntRange(-50, 50)]
        public Int32 e_Top_Bottom { get; set; }

        #region generic effect functions
        /// <summary>
        /// Arm length is written after speed. String2Parms reads the fields by position, so both
        /// methods must keep this order.
        /// </summary>
        public override string Parms2String()
        {
            return 
                e_Number_of_Arms.ToString() + parmsep +
                e_Arm_Width.ToString() + parmsep +
                e_Arm_Bend.ToString() + parmsep +
                e_Color_Mode.ToString() + parmsep +
                e_CCW.ToString() + parmsep +
                e_Speed.ToString() + parmsep +
                e_Arm_Length.ToString() + parmsep +
                e_Left_Right.ToString() + parmsep +
                e_Top_Bottom.ToString();
        }

        public override void String2Parms(String parmString)
        {
            ResetParms();
            String[] data = parmString.Split(parmsepch);
            if (data.Length > 0) e_Number_of_Arms = Convert.ToInt32(data[0]);
            if (data.Length > 1) e_Arm_Width = Convert.ToInt32(data[1]);
            if (data.Length > 2) e_Arm_Bend = Convert.ToInt32(data[2]);
            if (data.Length > 3)
            {
                PinwheelColorMode tmpPCM;
                // A string that doesn't parse leaves tmpPCM at the enum's default value.
                Enum.TryParse(data[3], out tmpPCM);
                e_Color_Mode = tmpPCM;
            }
            // Convert.ToBoolean accepts "True" and "False", the strings that bool.ToString writes
            // in Parms2String.
            if (data.Length > 4) e_CCW = Convert.ToBoolean(data[4]);
            if (data.Length > 5) e_Speed = Convert.ToInt32(data[5]);
            if (data.Length > 6) e_Arm_Length = Convert.ToInt32(data[6]);
            if (data.Length > 7) e_Left_Right = Convert.ToInt32(data[7]);
            if (data.Length > 8) e_Top_Bottom = Convert.ToInt32(data[8]);
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            string theValue;

            //			0            1           2
            //01234567890123456789012345678901234567
            //Pinwheels-v01
            //    SLIDER_PinwheelArms = 3
            //    SLIDER_PinwheelThickness = 45
            //    SLIDER_PinwheelTwist = 50
            //    CHECKBOX_PinwheelRotation = 1
            //    SLIDER_Speed = 10

            switch (programNameVersion)
            {
                case ImportXlights3: //"Pinwheels-v1"
                    if (dicParms.TryGetValue("SLIDER_Pinwheel_Arms", out theValue))
                    {
                        e_Number_of_Arms = Convert.ToInt32(theValue);
                    }

                    if (dicParms.TryGetValue("SLIDER_Pinwheel_Thickness", out theValue))
                    {
                        // Maps imported thickness to width with integer math. For example, 45
                        // gives 45 / 11 + 1 = 5.
                        e_Arm_Width = Convert.ToInt32(theValue) / 11 + 1;
                    }

                    if (dicParms.TryGetValue("SLIDER_Pinwheel_Twist", out theValue))
                    {
                        // Integer division shrinks the twist. For example, 50 gives 1, and
                        // anything below 36 gives 0.
                        e_Arm_Bend = Convert.ToInt32(theValue) / 36;
                    }

                    if (dicParms.TryGetValue("CHECKBOX_Pinwheel_Rotation", out theValue))
                    {
                        // Only the value "0" means clockwise, and any other value sets
                        // counter-clockwise.
                        e_CCW = theValue == "0" ? false : true;
                    }

                    if (dicParms.TryGetValue("SLIDER_Speed", out theValue))
                    {
                        // Scales the imported speed with integer math. For example, 10 becomes 25.
                        e_Speed = Convert.ToInt32(theValue) * 5 / 2;
                    }
                    break;
            }
        }

        public override void ResetParms()
        {
            e_Number_of_Arms = 3;
            e_Arm_Width = 1;
            e_Arm_Length = 100;
            e_Arm_Bend = 0;
            e_Color_Mode = PinwheelColorMode.color_per_arm;
            e_CCW = false;
            e_Speed = 12;
            e_Left_Right = 0;
            e_Top_Bottom = 0;
        }

        public override void ResetState(Boolean newEffect)
        {
            // Restarts the rotation at zero only for a new effect.
            if (newEffect) angle = 0;
        }
        #endregion

        /// <summary>
        /// Converts polar coordinates around the centre to a pixel, rounding each coordinate to the
        /// nearest integer.
        /// </summary>
        private Point calcPoint(Point center, double radius, double angle)
        {
            return new Point(Convert.ToInt32(center.X + radius * Math.Cos(angle)), Convert.ToInt32(center.Y + radius * Math.Sin(angle)));
        }

        /// <summary>
        /// Builds four points: the centre, the half-radius point at angle + bend, the tip at angle,
        /// and the half-radius point at angle + bend − armWidth. FillClosedCurve fits a smooth
        /// closed spline through them, so bend swings the middle of the arm away from the line to
        /// the tip.
        /// </summary>
        private void DrawArm(Graphics g, Point center, double radius, double angle, double armWidth, double bend, int armNumber)
        {
            List<Point> pointList = new List<Point>();
            pointList.Add(center);
            pointList.Add(calcPoint(center, radius / 2.0, angle + bend));
            pointList.Add(calcPoint(center, radius, angle));
            pointList.Add(calcPoint(center, radius / 2.0, angle + bend - armWidth));

            switch (e_Color_Mode)
            {
                case PinwheelColorMode.color_per_arm:
                    // Arms cycle through the palette. For example, 3 arms with 2 colors use colors
                    // 0, 1 and 0.
                    using (SolidBrush tmpBrush = new SolidBrush(buffer.GetColor(armNumber % buffer.ColorCount)))
                    {
                        g.FillClosedCurve(tmpBrush, pointList.ToArray());
                    }
                    break;
                case PinwheelColorMode.inner_and_outer:
                    // The gradient runs along the line from the centre to the arm tip, from color
                    // 0 to color 1.
                    using (LinearGradientBrush tmpBrush = new LinearGradientBrush(center, pointList[2], buffer.GetColor(0), buffer.GetColor(1)))
                    {
                        g.FillClosedCurve(tmpBrush, pointList.ToArray());
                    }
                    break;
            }
        }

        public override void Render()
        {
            int ht = buffer.height;
            int wd = buffer.width;

            // A Bitmap cannot be created with zero size, so an empty buffer draws nothing.
            if (ht == 0 || wd == 0) return;

            using (Bitmap bm = new Bitmap(wd, ht))
            {
                using (Graphics g = Graphics.FromImage(bm))
                {
                    // Arm length is a fraction of the buffer diagonal. A setting of 200 gives the
                    // full diagonal, and 100 gives half.
                    double arm_length = buffer.DiagLen * e_Arm_Length / 200.0;

                    // max thickness would cause one arm to be drawn infinitely long, and the other 0 long
                    double arm_width = e_Arm_Width * Math.PI / 32.0;
                    
                    // max bend would cause the same thing
                    double arm_bend = e_Arm_Bend * Math.PI / 32.0;

                    // negative bend will cause the arm to be "reflected" over its length,
                    // reversing the width values
                    if (arm_bend < 0.0) arm_width *= -1;

                    // Dividing by 101 keeps the centre inside the bitmap even at the extremes. For
                    // example, with wd 32, setting -50 gives 0, setting 0 gives 15 and setting 50
                    // gives 31. This matters because SetPixel needs an in-range point.
                    Point center = new Point(
                        wd * (e_Left_Right + 50) / 101,
                        ht * (e_Top_Bottom + 50) / 101);

                    for (int j = 0; j < e_Number_of_Arms; j++)
                    {
                        // Arms are spaced 2π/n apart. For example, with 3 arms the offsets are 0,
                        // 2π/3 and 4π/3.
                        DrawArm(
                            g,
                            center,
                            arm_length,
                            angle + 2.0 * Math.PI * j / e_Number_of_Arms,
                            arm_width,
                            arm_bend,
                            j);
                    }

                    // The hub pixel is set after the arms so that it sits on top of them in color
                    // 0.
                    bm.SetPixel(center.X, center.Y, buffer.GetColor(0));
                }

                buffer.LoadBitmap(bm);
            }

            // increment to new angle of rotation for next run here (so that the first run gets displayed every time)
            double delta_angle = e_Speed / 200.0;
            // The angle advances by speed/200 radians per frame, for example 0.06 at speed 12.
            // Counter-clockwise subtracts instead of adding.
            angle += e_CCW ? -delta_angle : delta_angle;
        }
    }
}

/*
 * Draws e_Text as HTML into a bitmap through HtmlRenderer, then slides that bitmap over the
 * cleared buffer using the chosen movement. The font size is a percentage of the buffer height,
 * with a floor of 7 px. When rendering fails, the text ERROR is drawn instead. Render rebuilds the
 * bitmap when the text or font size differs from lastText or lastFontSize. The scroll position
 * lives in xOffset and yOffset, which ResetState zeroes for a new effect. Dispose releases the
 * bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using LORDotNetShared;
using HtmlRenderer;

namespace FenbeVio
{
    sealed class EffectText : EffectBaseLOR
    {
        /// <summary>
        /// These hold the running movement position. CalcRectMovement updates them by ref on every
        /// frame.
        /// </summary>
        private double xOffset = 0;
        private double yOffset = 0;
        private Bitmap bitmap = null;

        private string _Text = String.Empty;
        public string e_Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// These are compared against e_Text and e_Font_Size to decide whether the bitmap must be
        /// rebuilt. ResetParms sets lastFontSize to -1 so that the next comparison differs.
        /// </summary>
        private string lastText = String.Empty;
        private int lastFontSize = -1;

        [IntRange(0, 100)]
        public Int32 e_Font_Size { get; set; }

        public RectangleMovement e_Movement { get; set; }

        [IntRange(0, 50)]
        public Int32 e_Speed { get; set; }

        [IntRange(-50, 50)]
        public Int32 e_Position_Offset {
            get { return _Position; }
            set { _Position = value; }
        }

        [IntRange(0, 100)]
        public Int32 e_PeekABoo_Hold_Time { 
            get { return _PeekABoo_Hold_Time;}
            set { _PeekABoo_Hold_Time = value;}
        }

        [IntRange(0, 100)]
        public Int32 e_Bounce { 
            get { return _Bounce; }
            set { _Bounce = value; }
        }


        #region generic effect functions
        /// <summary>
        /// The text is percent-escaped here and unescaped in String2Parms. Fields are matched by
        /// position, so both methods must keep the same order.
        /// </summary>
        public override string Parms2String()
        {
            return 
                Uri.EscapeDataString(e_Text) + parmsep +
                e_Font_Size.ToString() + parmsep +
                e_Movement.ToString() + parmsep +
                e_Position_Offset.ToString() + parmsep +
                e_PeekABoo_Hold_Time.ToString() + parmsep +
                e_Bounce.ToString() + parmsep +
                e_Speed.ToString();
        }

        public override void String2Parms(String parmString)
        {
            ResetParms();
            String[] data = parmString.Split(parmsepch);
            if (data.Length > 0) e_Text = Uri.UnescapeDataString(data[0]);
            if (data.Length > 1) e_Font_Size = Convert.ToInt32(data[1]);
            if (data.Length > 2)
            {
                RectangleMovement tmpMovement;
                // If parsing fails, Enum.TryParse leaves tmpMovement at the enum's default value,
                // and that value is stored.
                Enum.TryParse(data[2], out tmpMovement);
                e_Movement = tmpMovement;
            }
            if (data.Length > 3) e_Position_Offset = Convert.ToInt32(data[3]);
            if (data.Length > 4) e_PeekABoo_Hold_Time = Convert.ToInt32(data[4]);
            if (data.Length > 5) e_Bounce = Convert.ToInt32(data[5]);
            if (data.Length > 6) e_Speed = Convert.ToInt32(data[6]);
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms)
        {
            string theValue;

            //		    0           1           2
            //01234567890123456789012345678901234567
            //Text-v01
            //CHOICE_Text_Dir1=Bottom Once
            //SLIDER_Speed=10
            //SLIDER_Text_Position1=50
            //TEXTCTRL_Text_Line1=Test Text Line1

            switch (programNameVersion)
            {
                case ImportXlights3: //"Text-v01"
                    if (dicParms.TryGetValue("TEXTCTRL_Text_Line1", out theValue))
                    {
                        e_Text = theValue;
                    }

                    if (dicParms.TryGetValue("SLIDER_Speed", out theValue))
                    {
                        // Scales the imported speed with integer math. For example, 10 becomes 25.
                        e_Speed = Convert.ToInt32(theValue) * 5 / 2;
                    }

                    if (dicParms.TryGetValue("SLIDER_Text_Position1", out theValue))
                    {
                        // Shifts an imported position of 0..100 to an offset of -50..50. For
                        // example, 50 becomes 0 (centred).
                        e_Position_Offset = Convert.ToInt32(theValue) - 50;
                    }

                    switch (dicParms["CHOICE_Text_Dir1"])
                    {
                        case "left": e_Movement = RectangleMovement.left; break;
                        case "right": e_Movement = RectangleMovement.right; break;
                        case "up": e_Movement = RectangleMovement.up; break;
                        case "down": e_Movement = RectangleMovement.down; break;
                        case "up-left": e_Movement = RectangleMovement.up_left; break;
                        case "down-left": e_Movement = RectangleMovement.down_left; break;
                        case "up-right": e_Movement = RectangleMovement.up_right; break;
                        case "down-right": e_Movement = RectangleMovement.down_right; break;
                        // This becomes leftward movement with a bounce of 50.
                        case "wavey L-R/up-down": // for lack of a better equivalent
                            e_Movement = RectangleMovement.left;
                            e_Bounce = 50;
                            break;
                        // Any direction text not listed here stops the movement.
                        default: e_Movement = RectangleMovement.none; break;
                    }

                    break;
            }
        }

        public override void ResetParms()
        {
            e_Text = String.Empty;
            e_Font_Size = 50;
            e_Movement = RectangleMovement.none;
            e_Position_Offset = 0;
            e_PeekABoo_Hold_Time = 10;
            e_Bounce = 0;
            e_Speed = 12;
            lastFontSize = -1;
        }

        public override void ResetState(Boolean newEffect)
        {
            if (newEffect)
            {
                // The offsets are zeroed only for a new effect. Otherwise the text continues from
                // where it was.
                xOffset = 0;
                yOffset = 0;
            }
        }
        #endregion

        public override void Render()
        {
            buffer.Clear();
            // With no text the buffer stays cleared, and the null check happens before the bitmap
            // is used.
            if (e_Text == null || e_Text.Length == 0) return;

            if (e_Text != lastText || e_Font_Size != lastFontSize)
            {
                // The old bitmap's GDI+ resources are freed before the reference is replaced.
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }

                // do not allow lower font size than 7px (unreadable)
                int actualFontSize = Math.Max(7, e_Font_Size * buffer.height / 100);

                // The font size in pixels is e_Font_Size percent of the buffer height. For
                // example, 50 on 32 rows gives 16 px, while 10 on 32 rows gives 3, which is raised
                // to 7. nowrap keeps the text on one line, and zero margin keeps the image tight
                // around it.
                CssData cd = CssData.Parse("div.PEMAIN,p { margin: 0; white-space: nowrap; font-size: " + actualFontSize + "px; color:white; }", true);
                // e_Text is inserted without escaping, so any HTML tags in it are rendered as
                // markup.
                String renderString = "<div class='PEMAIN'>" + e_Text + "</div>";

                try
                {
                    // SingleBitPerPixelGridFit draws glyphs without antialiasing, which gives hard
                    // pixels. new Bitmap copies the image so the copy outlives the using block.
                    using (Image img = HtmlRender.RenderToImageGdiPlus(renderString, 0, 0, TextRenderingHint.SingleBitPerPixelGridFit, cd))
                    {
                        bitmap = new Bitmap(img);
                    }
                }
                catch (Exception)
                {
                    // Any exception from rendering the text falls back to drawing ERROR with the
                    // same CSS.
                    using (Image img = HtmlRender.RenderToImageGdiPlus("ERROR", 0, 0, TextRenderingHint.SingleBitPerPixelGridFit, cd))
                    {
                        bitmap = new Bitmap(img);
                    }
                }
            }

            // CalcRectMovement uses the bitmap size to work out the top-left placement and
            // advances the stored offsets.
            Point offsets = CalcRectMovement(bitmap.Size, e_Movement, e_Speed, ref xOffset, ref yOffset);
            buffer.LoadBitmapOffset(bitmap, offsets.X, offsets.Y);
        }

        #region Dispose Pattern non finalisable
        // Dispose pattern http://msdn.microsoft.com/en-us/library/b1yfkh5e%28v=vs.110%29.aspx
        // The render bitmap is released when it is not needed anymore.
        protected override void Dispose(bool disposing)
        {
            // Frees the text bitmap only on an explicit dispose, then calls the base dispose.
            if (disposing) {
                if (bitmap != null) {
                    bitmap.Dispose();
                    bitmap = null;
                }
            }
            // Code to dispose the base class 
            base.Dispose(disposing);
        }
        #endregion
    }
}

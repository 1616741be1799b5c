/*
 * Plays an AVI movie into the effect buffer one frame per tick. Parameters round-trip through
 * Parms2String and String2Parms as a separated string. Render keeps one reader open across calls
 * and reopens it only when the file changes or after a failure. The frame drawn is picked from the
 * effect tick or the absolute tick. Disposing closes the reader.
 */
using System;
using System.Drawing;
using RiffLib;
using System.IO;

namespace FenbeVio
{
    sealed class EffectMovie : EffectBaseLOR
    {
        /// <summary>
        /// Path the open reader belongs to; empty means there is no good reader, so the next Render
        /// tries to open the file again.
        /// </summary>
        private string LastFileName = string.Empty;
        private AviReader reader;
        public String e_Movie_File { get; set; }
        public bool e_Scale_Image { get; set; }
        public bool e_Full_Length { get; set; }
        /// <summary>
        /// The path is percent-escaped so a separator character inside it cannot break the split in
        /// String2Parms.
        /// </summary>
        public override string Parms2String() { return Uri.EscapeDataString(e_Movie_File).ToString() + parmsep + e_Scale_Image.ToString() + parmsep + e_Full_Length.ToString(); }
        public override void String2Parms(string parmString)
        {
            // Resetting first lets a short string keep the defaults; for example, a string with
            // only a path leaves scaling on and full length off.
            ResetParms();
            string[] sp = parmString.Split(parmsepch);
            if (sp.Length > 0)
            {
                e_Movie_File = Uri.UnescapeDataString(sp[0]);
            }
            if (sp.Length > 1)
            {
                // Convert.ToBoolean accepts only "True" or "False" (any case) and throws
                // FormatException on other text.
                e_Scale_Image = Convert.ToBoolean(sp[1]);
            }
            if (sp.Length > 2)
            {
                e_Full_Length = Convert.ToBoolean(sp[2]);
            }
        }
        public override void ResetParms()
        {
            e_Movie_File = string.Empty;
            e_Scale_Image = true;
            e_Full_Length = false;
        }
        public override void ResetState(bool newEffect)
        {
        }
        public override void Render()
        {
            // Clearing first means every early return or failure leaves a blank frame.
            buffer.Clear();
            if (e_Movie_File.Length == 0) { return; }
            if (!File.Exists(e_Movie_File)) { return; }
            try
            {
                if (e_Movie_File != LastFileName)
                {
                    // Any previous reader is closed before a new one is opened, so only one file
                    // handle is held.
                    if (reader != null) { reader.Close(); reader = null; }
                    reader = new AviReader(e_Movie_File);
                    if (string.IsNullOrEmpty(reader.LastErrorMessage))
                    {
                        LastFileName = e_Movie_File;
                    }
                    else
                    {
                        // A failed open clears LastFileName, so the next Render retries the same
                        // path.
                        LastFileName = string.Empty;
                        reader.Close();
                        reader = null;
                    }
                }
                // With full length on, the frame index follows the absolute tick; otherwise it
                // follows the effect tick. An index at or past FrameCount draws nothing.
                long frame = (e_Full_Length ? buffer.AbsoluteTick : buffer.EffectTick);
                if (reader != null && frame < reader.FrameCount)
                {
                    // Seeking only when the position differs lets consecutive ticks read frames in
                    // order.
                    if (reader.FrameNumber != frame)
                    {
                        reader.SeekFrame(frame);
                    }
                    if (reader.ReadMovieFrame(true))
                    {
                        if (e_Scale_Image)
                        {
                            // Resizes the frame to the buffer's dimensions; the other branch
                            // copies it unscaled at the origin.
                            buffer.LoadBitmap(new Bitmap(reader.CurrentBitmap, buffer.width, buffer.height));
                        }
                        else
                        {
                            buffer.LoadBitmapOffset(reader.CurrentBitmap, 0, 0);
                        }
                    }
                    else
                    {
                        // A failed read drops the reader so the next Render reopens the file.
                        LastFileName = string.Empty;
                        reader.Close();
                        reader = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The reader is closed only on explicit disposal, not from a finalizer.
                if (reader != null) { reader.Close(); reader = null; }
            }
            base.Dispose(disposing);
        }
    }
}

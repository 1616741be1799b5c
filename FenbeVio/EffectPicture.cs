/*
 * Shows an image file on the buffer, optionally scaled to fit, and offsets it each frame through
 * CalcRectMovement. Render reloads the image when the file name changes. Animated images step
 * through their frames, each held for a number of Render calls. Names ending in "-1" or "0000" are
 * treated as numbered sequences, and the next file is loaded every frame. The decoded Image and
 * the Bitmap handed to the buffer are kept between frames and rebuilt only when needed; Dispose
 * releases both.
 */
using LORDotNetShared;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace FenbeVio {
    internal sealed class EffectPicture : EffectBaseLOR {
        /// <summary>
        /// Name of the file that image was loaded from. ResetState empties it to force a reload.
        /// </summary>
        private string LastFileName = string.Empty;
        private Bitmap bitmap;
        private Image image;
        private int FrameCount = 1;
        /// <summary>
        /// Wait for each frame, counted in Render calls, with one entry per frame. Still images get
        /// a single 0.
        /// </summary>
        private List<int> FrameDelay = new List<int>();
        /// <summary>
        /// Scale setting the current bitmap was built with, so toggling scale rebuilds the bitmap.
        /// </summary>
        private bool LastScaleImage;
        private int CurrentFrame;
        /// <summary>
        /// Render calls spent on CurrentFrame, compared with FrameDelay to decide when to advance.
        /// </summary>
        private int FrameTicks;

        public string e_Picture_File { get; set; }
        public bool e_Scale_Image { get; set; }
        public RectangleMovement e_Movement { get; set; }
        [IntRange(0, 50)]
        public int e_Speed { get; set; }
        [IntRange(-50, 50)]
        public int e_Position_Offset {
            get {
                return _Position;
            }
            set {
                _Position = value;
            }
        }
        [IntRange(0, 100)]
        public int e_PeekABoo_Hold_Time {
            get {
                return _PeekABoo_Hold_Time;
            }
            set {
                _PeekABoo_Hold_Time = value;
            }
        }
        [IntRange(0, 100)]
        public int e_Wiggle {
            get {
                return _Bounce;
            }
            set {
                _Bounce = value;
            }
        }

        public override string Parms2String() {
            // The path is percent-escaped so separator characters in it cannot split the string;
            // String2Parms unescapes it. Order: file, scale, movement, offset, hold time, wiggle,
            // speed.
            return Uri.EscapeDataString(e_Picture_File).ToString() + parmsep
                + e_Scale_Image.ToString() + parmsep
                + e_Movement.ToString() + parmsep
                + e_Position_Offset.ToString() + parmsep
                + e_PeekABoo_Hold_Time.ToString() + parmsep
                + e_Wiggle.ToString() + parmsep
                + e_Speed.ToString();
        }

        public override void String2Parms(string parmString) {
            ResetParms();
            string[] parms = parmString.Split(parmsepch);
            if (parms.Length > 0) {
                e_Picture_File = Uri.UnescapeDataString(parms[0]);
            }
            if (parms.Length > 1) {
                // Convert.ToBoolean accepts the True/False text that bool.ToString writes.
                e_Scale_Image = Convert.ToBoolean(parms[1]);
            }
            if (parms.Length > 2) {
                RectangleMovement tmpM;
                // A failed parse still assigns the enum's zero value.
                Enum.TryParse<RectangleMovement>(parms[2], out tmpM);
                e_Movement = tmpM;
            }
            if (parms.Length > 3) {
                e_Position_Offset = Convert.ToInt32(parms[3]);
            }
            if (parms.Length > 4) {
                e_PeekABoo_Hold_Time = Convert.ToInt32(parms[4]);
            }
            if (parms.Length > 5) {
                e_Wiggle = Convert.ToInt32(parms[5]);
            }
            if (parms.Length > 6) {
                e_Speed = Convert.ToInt32(parms[6]);
            }
        }

        public override void ImportParms(string programNameVersion, Dictionary<string, string> dicParms) {
            switch (programNameVersion) {
                case ImportXlights3:
                    string tmpS;
                    if (dicParms.TryGetValue("TEXTCTRL_Pictures_Filename", out tmpS)) {
                        e_Picture_File = tmpS;
                    }
                    if (dicParms.TryGetValue("SLIDER_Speed", out tmpS)) {
                        // Speed is rescaled by 5/2 with integer division, so 10 becomes 25.
                        e_Speed = Convert.ToInt32(tmpS) * 5 / 2;
                    }
                    // Scale is forced off so that only the "scaled" direction turns it on.
                    e_Scale_Image = false;
                    // A missing key leaves tmpS null, which falls to the default case and sets no
                    // movement, as unlisted values do.
                    dicParms.TryGetValue("CHOICE_Pictures_Direction", out tmpS);
                    switch (tmpS) {
                        case "left": e_Movement = RectangleMovement.left; break;
                        case "right": e_Movement = RectangleMovement.right; break;
                        case "up": e_Movement = RectangleMovement.up; break;
                        case "down": e_Movement = RectangleMovement.down; break;
                        case "up-left": e_Movement = RectangleMovement.up_left; break;
                        case "down-left": e_Movement = RectangleMovement.down_left; break;
                        case "up-right": e_Movement = RectangleMovement.up_right; break;
                        case "down-right": e_Movement = RectangleMovement.down_right; break;
                        case "peekaboo": e_Movement = RectangleMovement.peekaboo_bottom; break;
                        case "peekaboo 90": e_Movement = RectangleMovement.peekaboo_left; break;
                        case "peekaboo 180": e_Movement = RectangleMovement.peekaboo_top; break;
                        case "peekaboo 270": e_Movement = RectangleMovement.peekaboo_right; break;
                        case "flag wave":
                            e_Movement = RectangleMovement.none;
                            e_Wiggle = 10;
                            break;
                        case "scaled":
                            e_Movement = RectangleMovement.none;
                            e_Scale_Image = true;
                            break;
                        default: e_Movement = RectangleMovement.none; break;
                    }
                    break;
                case ImportLOR2017:
                case ImportLOR2018:
                case ImportLOR:
                    break;
            }
        }

        public override void ResetParms() {
            e_Picture_File = string.Empty;
            e_Scale_Image = true;
            e_Movement = RectangleMovement.none;
            e_Position_Offset = 0;
            e_PeekABoo_Hold_Time = 10;
            e_Wiggle = 0;
            e_Speed = 12;
        }
        /// <summary>
        /// A new effect zeroes the movement offsets and clears LastFileName, so the next Render
        /// reloads the image and restarts any sequence.
        /// </summary>
        public override void ResetState(bool newEffect) {
            if (newEffect) {
                xOffset = 0.0;
                yOffset = 0.0;
                LastFileName = string.Empty;
            }
        }

        bool IsFileSequence = false;
        int FileSequenceNum = -1;
        /// <summary>
        /// Running position passed by reference to CalcRectMovement, so changes to it carry into
        /// the next frame.
        /// </summary>
        double xOffset = 0;
        double yOffset = 0;

        public override void Render() {
            buffer.Clear();

            // With no file name or a missing file, the buffer stays cleared for this frame.
            if (e_Picture_File.Length == 0) {
                return;
            }
            if (!File.Exists(e_Picture_File)) {
                return;
            }

            try {
                bool fileChanged = e_Picture_File != LastFileName;
                // Sequences reload on every frame because each frame shows the next numbered file.
                bool imageLoaded = fileChanged || IsFileSequence || image == null;
                if (imageLoaded) {
                    string actualFile = e_Picture_File;
                    IsFileSequence = false;
                    int dotIndex = e_Picture_File.LastIndexOf(".");
                    // dotIndex must be past position 0 so that a base name remains before the
                    // extension.
                    if (dotIndex > 0) {
                        string ext = e_Picture_File.Substring(dotIndex);
                        string nameSansExt = e_Picture_File.Substring(0, dotIndex);
                        // Example: for picture-1.png, the first frame after a name change loads
                        // picture-1.png and later frames load picture-2.png and so on. When the
                        // next number does not exist, it falls back to the configured file and
                        // number 1.
                        if (nameSansExt.EndsWith("-1")) {
                            IsFileSequence = true;
                            FileSequenceNum = fileChanged ? 1 : FileSequenceNum + 1;
                            actualFile = nameSansExt.Substring(0, nameSansExt.Length - 1) + FileSequenceNum + ext;
                            if (!File.Exists(actualFile)) {
                                actualFile = e_Picture_File;
                                FileSequenceNum = 1;
                            }
                        } else if (nameSansExt.EndsWith("0000")) {
                            IsFileSequence = true;
                            FileSequenceNum = fileChanged ? 0 : FileSequenceNum + 1;
                            actualFile = nameSansExt.Substring(0, nameSansExt.Length - 4) + FileSequenceNum.ToString("0000") + ext;
                            if (!File.Exists(actualFile)) {
                                actualFile = e_Picture_File;
                                FileSequenceNum = 0;
                            }
                        }
                    }
                    // The previous image is disposed before loading, so each reload releases the
                    // old image's resources.
                    if (image != null) {
                        image.Dispose();
                        image = null;
                    }
                    image = Image.FromFile(actualFile);
                    LastFileName = e_Picture_File;

                    // The frame count is taken along the image's first frame dimension.
                    FrameDimension dimension = new FrameDimension(image.FrameDimensionsList[0]);

                    FrameCount = image.GetFrameCount(dimension);

                    FrameDelay.Clear();
                    if (FrameCount > 1) {
                        // Animated images read property item 0x5100 as one 32-bit integer per
                        // frame at offset i × 4. Each value divided by 5 becomes the number of
                        // Render calls that frame is held, so a stored 50 holds for 10 calls.
                        PropertyItem item = image.GetPropertyItem(0x5100);
                        for (int i = 0; i < FrameCount; i++) {
                            FrameDelay.Add(BitConverter.ToInt32(item.Value, i * 4) / 5);
                        }
                    } else {
                        FrameDelay.Add(0);
                    }
                    // A reload restarts the playback counters.
                    FrameTicks = 0;
                    CurrentFrame = 0;
                }

                int newFrame;
                // The bitmap is rebuilt when scaling changes, when the current frame's delay has
                // elapsed, when there is no bitmap yet, or when an image was just loaded.
                if (e_Scale_Image != LastScaleImage || (FrameCount > 1 && FrameTicks >= FrameDelay[CurrentFrame]) || bitmap == null || imageLoaded) {
                    if (FrameCount > 1) {
                        // Frames advance by one and wrap to 0 after the last. SelectActiveFrame
                        // switches the image before the copy below.
                        newFrame = CurrentFrame + 1;
                        if (newFrame >= FrameCount) {
                            newFrame = 0;
                        }
                        image.SelectActiveFrame(FrameDimension.Time, newFrame);
                        CurrentFrame = newFrame;
                        FrameTicks = 0;
                    }

                    if (bitmap != null) {
                        bitmap.Dispose();
                        bitmap = null;
                    }
                    // Scaled bitmaps are resized to exactly the buffer size. Unscaled ones keep
                    // the image's own size.
                    if (e_Scale_Image) {
                        bitmap = new Bitmap(image, buffer.width, buffer.height);
                    } else {
                        bitmap = new Bitmap(image);
                    }
                    LastScaleImage = e_Scale_Image;
                }
                // Every Render call counts toward the current frame's delay.
                FrameTicks++;

                // CalcRectMovement turns bitmap size, movement and speed into a draw offset, using
                // and updating the running offsets.
                Point movement = CalcRectMovement(bitmap.Size, e_Movement, e_Speed, ref xOffset, ref yOffset);
                buffer.LoadBitmapOffset(bitmap, movement.X, movement.Y);

            } catch (Exception) {
                return;
            }
        }

        /// <summary>
        /// Releases the bitmap and image on an explicit dispose before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (bitmap != null) {
                    bitmap.Dispose();
                    bitmap = null;
                }
                if (image != null) {
                    image.Dispose();
                    image = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}

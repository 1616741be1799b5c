/*
 * Renders effects off screen from their parameter strings and checks the resulting pixels.
 * EffectFiles writes the picture and movie inputs into a temporary folder once for the whole class
 * and deletes the folder afterwards. Run reseeds the static random generators and collects one
 * ARGB frame per tick; LitBox and Track turn those frames into the bounds of lit pixels. Most
 * tests compare two renders that differ in a single parameter, or check pixel positions and
 * colours against values the files were written with.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using FenbeVio;
using Xunit;
using ZenteTro;

namespace PixelEditor.Tests.Effects
{
    /// <summary>A temp folder with a 4x4 red picture, a numbered sequence of two (green, blue) and a 5x3, 8-frame uncompressed 24-bit movie.</summary>
    public sealed class EffectFiles : IDisposable
    {
        /// <summary>
        /// The GUID keeps concurrent or leftover folders apart, and Dispose deletes the folder with
        /// everything in it.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "pe-effects-" + Guid.NewGuid().ToString("N"));
        public string Picture { get { return Path.Combine(Folder, "pic.png"); } }
        public string Movie { get { return Path.Combine(Folder, "movie.avi"); } }
        /// <summary>
        /// The numbered sequence starts at pic-1; pic-2 is written next to it in the constructor.
        /// </summary>
        public string PictureSequence { get { return Path.Combine(Folder, "pic-1.png"); } }
        /// <summary>
        /// Every channel stays within a byte: for x 0..4, y 0..2 and frames 0..7, R runs 20..180, G
        /// 20..160 and B 10..220, so each pixel and frame of the movie is distinct.
        /// </summary>
        public static Color MoviePixel(int x, int y, int frame) { return Color.FromArgb(40 * x + 20, 70 * y + 20, 30 * frame + 10); }

        public EffectFiles()
        {
            Directory.CreateDirectory(Folder);
            WritePicture(Picture, Color.Red);
            WritePicture(PictureSequence, Color.Lime);
            WritePicture(Path.Combine(Folder, "pic-2.png"), Color.Blue);
            WriteAvi(Movie);
        }

        public static void WritePicture(string path, Color color)
        {
            using (Bitmap b = new Bitmap(4, 4))
            {
                using (Graphics g = Graphics.FromImage(b)) { g.Clear(color); }
                b.Save(path, ImageFormat.Png);
            }
        }

        // RIFF 'AVI ': LIST hdrl (avih, LIST strl (strh 'vids', strf BITMAPINFOHEADER)), LIST movi (one '00db' per frame: bottom-up BGR rows padded to 4 bytes)
        static void WriteAvi(string path)
        {
            const int w = 5, h = 3, frames = 8, bits = 24;
            // Each row is rounded up to a multiple of 4 bytes: 5 pixels × 3 bytes = 15, plus 3 is
            // 18, and clearing the low two bits gives 16.
            int stride = (w * bits / 8 + 3) & ~3;
            // Ints pads the listed values with zeros up to the given count of 32-bit integers, so
            // this header is 14 × 4 = 56 bytes.
            byte[] avih = Ints(14, 0, 0, 0, 0, frames, 0, 1, stride * h, w, h);
            // The stream header is the two four-letter codes followed by 48 zero bytes, 56 bytes
            // in all.
            byte[] strh = Encoding.ASCII.GetBytes("vidsDIB ").Concat(new byte[48]).ToArray();
            byte[] strf = Ints(10, 40, w, h, 1 | bits << 16, 0, stride * h);
            List<byte[]> movi = new List<byte[]> { Encoding.ASCII.GetBytes("movi") };
            for (int f = 0; f < frames; f++)
            {
                byte[] dib = new byte[stride * h];
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        Color c = MoviePixel(x, y, f);
                        // Rows are stored bottom-up, so picture row y goes to stored row h-1-y;
                        // for example, y = 0 lands at offset 2 × 16 = 32 in a 3-row frame.
                        int i = (h - 1 - y) * stride + x * bits / 8;
                        // Each stored pixel is written in B, G, R order.
                        dib[i] = c.B; dib[i + 1] = c.G; dib[i + 2] = c.R;
                    }
                movi.Add(Chunk("00db", dib));
            }
            File.WriteAllBytes(path, Chunk("RIFF", Encoding.ASCII.GetBytes("AVI "),
                Chunk("LIST", Encoding.ASCII.GetBytes("hdrl"), Chunk("avih", avih),
                    Chunk("LIST", Encoding.ASCII.GetBytes("strl"), Chunk("strh", strh), Chunk("strf", strf))),
                Chunk("LIST", movi.ToArray())));
        }

        static byte[] Ints(int count, params int[] values)
        {
            // Throws if more values are given than count, because the padding array length would
            // be negative.
            return values.Concat(new int[count - values.Length]).SelectMany(BitConverter.GetBytes).ToArray();
        }

        static byte[] Chunk(string id, params byte[][] parts)
        {
            byte[] data = parts.SelectMany(p => p).ToArray();
            // A chunk is its four-letter id, then the data length as a 4-byte integer in machine
            // byte order, then the data; nested chunks are built by passing chunks as the parts.
            return Encoding.ASCII.GetBytes(id).Concat(BitConverter.GetBytes(data.Length)).Concat(data).ToArray();
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }

    // The effects share static random generators: Run seeds them (the tests run one at a time, TestAssembly.cs).
    public class EffectsTests : IClassFixture<EffectFiles>
    {
        /// <summary>
        /// Three entries, all marked in use, unlike the palette the dialog shows first.
        /// </summary>
        const string Palette = "FFFF0000,FFFF0000,1;FF00FF00,FF00FF00,1;FF0000FF,FF0000FF,1;0";
        readonly EffectFiles files;

        public EffectsTests(EffectFiles files)
        {
            this.files = files;
        }

        /// <summary>
        /// Sets up the effect from its parameter string as the program does (rgbEffectsClass, by name), renders ticks 0..ticks-1
        /// with the random generators seeded, and returns the frames: top-down rows of 0xAARRGGBB.
        /// parmsBack is the parameter string the effect gives back.
        /// </summary>
        static List<int[]> Run(string parmString, int width, int height, int ticks, out string parmsBack)
        {
            foreach (Type t in new[] { typeof(EffectBaseClass), typeof(EffectBufferClass) })
            {
                // Both classes get a fresh Random(7) before every render, so the same parameters
                // always produce the same frames.
                t.GetField("random", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Random(7));
            }
            EffectBufferClass buffer = new EffectBufferClass(width, height);
            List<int[]> frames = new List<int[]>();
            using (rgbEffectsClass fx = new rgbEffectsClass(buffer))
            {
                fx.String2Parms(parmString, 0, 100);
                parmsBack = fx.Parms2String();
                for (int tick = 0; tick < ticks; tick++)
                {
                    fx.Render(tick);
                    byte[] bytes = buffer.GetBytes(false);
                    int[] frame = new int[width * height];
                    // Copies the bytes, four to a pixel, into the int array; the buffer's byte
                    // array must not be larger than width × height × 4.
                    Buffer.BlockCopy(bytes, 0, frame, 0, bytes.Length);
                    frames.Add(frame);
                }
            }
            return frames;
        }

        /// <summary>
        /// Alpha is ignored, so a fully transparent black pixel and an opaque black pixel both
        /// count as unlit.
        /// </summary>
        static bool Lit(int argb) { return (argb & 0xFFFFFF) != 0; }

        /// <summary>Bounds of the lit pixels of a frame (x to the right, y downwards), or null when nothing is lit.</summary>
        static Rectangle? LitBox(int[] frame, int width)
        {
            int[] lit = Enumerable.Range(0, frame.Length).Where(i => Lit(frame[i])).ToArray();
            if (lit.Length == 0) return null;
            // Pixel index i is at x = i % width and y = i / width; for example, index 45 on a
            // width of 20 is x = 5, y = 2.
            int left = lit.Min(i => i % width), top = lit.Min(i => i / width);
            return Rectangle.FromLTRB(left, top, lit.Max(i => i % width) + 1, lit.Max(i => i / width) + 1);
        }

        string Fill(string parms)
        {
            // File paths are escaped because the effect string separates its fields with ':' and
            // '|'.
            return parms.Replace("{pic}", Uri.EscapeDataString(files.Picture)).Replace("{avi}", Uri.EscapeDataString(files.Movie));
        }

        [Theory]
        [InlineData("bars", "up|1|False|False|12", "left|1|False|False|12")]
        [InlineData("butterfly", "linear|1|2|normal|0|25|rainbow", "radial|1|2|normal|0|25|rainbow")]
        [InlineData("colorwash", "full|full", "left_to_right|full")]
        [InlineData("countdown", "5|Arial|75|0", "8|Arial|75|0")]
        [InlineData("curtain", "center|open|3|once_at_speed|12", "left|open|3|once_at_speed|12")]
        [InlineData("fire", "50|0", "50|50")]
        [InlineData("fireworks", "10|50|2|30|normal|continuous", "10|50|2|30|cross|continuous")]
        [InlineData("garland", "0|0|once_at_speed|12|bottom_to_top", "0|0|once_at_speed|12|top_to_bottom")]
        [InlineData("meteors", "rainbow|50|25|down|0|12", "rainbow|50|25|up|0|12")]
        [InlineData("movie", "{avi}|True|False", "{avi}|False|False")]
        [InlineData("picture", "{pic}|True|none|0|10|0|12", "{pic}|False|none|0|10|0|12")]
        [InlineData("pinwheel", "3|1|0|color_per_arm|False|12|100|0|0", "5|1|0|color_per_arm|False|12|100|0|0")]
        [InlineData("snowflakes", "5|0|0|12", "5|3|0|12")]
        [InlineData("spirals", "1|left_to_right|20|50|0|False|False|12", "1|left_to_right|-20|50|0|False|False|12")]
        [InlineData("text", "HI|50|none|0|10|0|12", "HI|90|none|0|10|0|12")]
        public void EffectRendersAFrameThatDependsOnItsParameters(string name, string parmsA, string parmsB)
        {
            List<int[]> lastFrames = new List<int[]>();
            foreach (string parms in new[] { parmsA, parmsB })
            {
                // Each pair of parameter strings differs in exactly one field, so the final
                // assertion shows that this field changes the picture.
                string parmString = name + ":" + Palette + ":" + Fill(parms);
                string parmsBack;
                int[] frame = Run(parmString, 24, 16, 8, out parmsBack).Last();
                // The effect must give back exactly the string it was set up from, so no parameter
                // is lost or reformatted.
                Assert.Equal(parmString, parmsBack);
                Assert.Contains(frame, Lit);
                lastFrames.Add(frame);
            }
            Assert.NotEqual(lastFrames[0], lastFrames[1]);
        }

        [Fact]
        public void MoviePlaysTheFramesOfAnUncompressedAvi()
        {
            string parmsBack;
            // The buffer is the movie's own 5×3 size and eight ticks are rendered, one for each
            // stored frame; only RGB is compared.
            List<int[]> frames = Run("movie:" + Palette + ":" + Uri.EscapeDataString(files.Movie) + "|False|False", 5, 3, 8, out parmsBack);
            for (int tick = 0; tick < 8; tick++)
                for (int y = 0; y < 3; y++)
                    for (int x = 0; x < 5; x++)
                        Assert.Equal(EffectFiles.MoviePixel(x, y, tick).ToArgb() & 0xFFFFFF, frames[tick][y * 5 + x] & 0xFFFFFF);
        }

        [Fact]
        public void ButterflyRainbowGoesRoundAWholeTurnOfHue()
        {
            string parmsBack;
            int[] noShift = Run("butterfly:" + Palette + ":blocks|1|2|normal|0|25|rainbow", 24, 16, 8, out parmsBack).Last();
            // The fifth field goes from 0 to 100, and every channel of every pixel must end up
            // within 1 of the unshifted render.
            int[] wholeTurn = Run("butterfly:" + Palette + ":blocks|1|2|normal|100|25|rainbow", 24, 16, 8, out parmsBack).Last();
            for (int i = 0; i < noShift.Length; i++)
                for (int shift = 0; shift < 24; shift += 8)
                    Assert.InRange((wholeTurn[i] >> shift & 255) - (noShift[i] >> shift & 255), -1, 1);
        }

        [Fact]
        public void PictureShowsTheFileChosenNextAndStepsThroughANumberedSequence()
        {
            string still = Path.Combine(files.Folder, "still.png");
            EffectFiles.WritePicture(still, Color.Red);
            EffectBufferClass buffer = new EffectBufferClass(4, 4);
            using (rgbEffectsClass fx = new rgbEffectsClass(buffer))
            {
                // the colour of the next frame, after choosing the file (as the effect generator does) when one is given
                Func<string, Color> show = file =>
                {
                    // Without a file the parameters are left as they are, so the next render moves
                    // on within the current file or sequence.
                    if (file != null) fx.String2Parms("picture:" + Palette + ":" + Uri.EscapeDataString(file) + "|True|none|0|10|0|12", 0, 100);
                    fx.Render(0);
                    // The top-left pixel is forced opaque so that it can be compared with
                    // Color.ToArgb.
                    return Color.FromArgb(BitConverter.ToInt32(buffer.GetBytes(false), 0) | unchecked((int)0xFF000000));
                };
                Assert.Equal(Color.Red.ToArgb(), show(files.Picture).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), show(files.PictureSequence).ToArgb());
                // With no new file the next render moves on to pic-2, and the following one goes
                // back to pic-1, because the sequence has only two pictures.
                Assert.Equal(Color.Blue.ToArgb(), show(null).ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), show(null).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), show(still).ToArgb());
                EffectFiles.WritePicture(still, Color.Blue);
                Assert.Equal(Color.Red.ToArgb(), show(null).ToArgb());  // a single picture is read once
            }
        }

        [Fact]
        public void TextIsDrawnInWhiteAtItsFontSize()
        {
            Func<string, int, Rectangle> box = (text, size) =>
            {
                string parmsBack;
                int[] frame = Run("text:" + Palette + ":" + text + "|" + size + "|none|0|10|0|12", 80, 40, 1, out parmsBack)[0];
                // The brightest pixel must be pure white, whatever colours the palette holds.
                Assert.Equal(0xFFFFFF, frame.Max(argb => argb & 0xFFFFFF));
                return LitBox(frame, 80).Value;
            };
            Rectangle one = box("W", 40), three = box("WWW", 40), big = box("W", 80);
            Assert.True(three.Width > 2 * one.Width, "three letters are wider than two");
            Assert.True(big.Height > one.Height * 3 / 2 && big.Width > one.Width, "a bigger font draws a bigger letter");
            Assert.InRange(one.Height, 8, 16);  // 40 % of 40 rows = 16 px font
            // The sum of left and right is twice the centre, so a value within 2 of 80 puts the
            // text at x = 40 give or take 1.
            Assert.InRange(one.Left + one.Right - 80, -2, 2);  // centred
        }

        /// <summary>Lit boxes of the 4x4 picture on a 20x20 buffer, one a tick; it moves 1 pixel a tick and holds for holdTicks.</summary>
        List<Rectangle?> Track(string movement, int position, int holdTicks, int bounce, int ticks)
        {
            string parmsBack;
            // The hold and speed fields are computed from EffectBaseClass.TimerMilliseconds, so
            // the tick counts in the tests do not depend on that value.
            string parms = "picture:" + Palette + ":" + Fill("{pic}|False|" + movement + "|" + position + "|" + holdTicks * EffectBaseClass.TimerMilliseconds / 100
                + "|" + bounce + "|" + 1000 / EffectBaseClass.TimerMilliseconds);
            return Run(parms, 20, 20, ticks, out parmsBack).Select(f => LitBox(f, 20)).ToList();
        }

        [Theory]
        [InlineData("none", 0, 0)]
        [InlineData("left", -1, 0)]
        [InlineData("right", 1, 0)]
        [InlineData("up", 0, -1)]
        [InlineData("down", 0, 1)]
        [InlineData("up_left", -1, -1)]
        [InlineData("down_right", 1, 1)]
        public void PictureMovesTheWayItsMovementSays(string movement, int dx, int dy)
        {
            List<Rectangle?> boxes = Track(movement, 0, 10, 0, 13);
            Rectangle a = boxes[6].Value, b = boxes[12].Value;
            // Comparing sums of opposite edges at ticks 6 and 12 gives the direction of the
            // centre's movement without halving and rounding.
            Assert.Equal(dx, Math.Sign(b.Left + b.Right - a.Left - a.Right));
            Assert.Equal(dy, Math.Sign(b.Top + b.Bottom - a.Top - a.Bottom));
            // A sum of 20 means the 4-pixel picture is centred on the 20-pixel buffer, with its
            // centre at 10.
            if (dx == 0) Assert.Equal(20, a.Left + a.Right);  // stays centred across the movement
            if (dy == 0) Assert.Equal(20, a.Top + a.Bottom);
        }

        [Fact]
        public void PeekABooComesUpHoldsForItsHoldTimeAndGoesBack()
        {
            Func<int, List<int?>> tops = hold => Track("peekaboo_bottom", 0, hold, 0, 35).Select(r => r.HasValue ? r.Value.Top : (int?)null).ToList();
            List<int?> noHold = tops(0), hold = tops(20);
            Assert.Null(hold[0]);  // starts hidden below
            // (20 - 4) / 2 = 8, so a top edge at 8 means the picture is resting at the centre.
            int first = hold.FindIndex(t => t == 8), last = hold.FindLastIndex(t => t == 8);  // resting centred
            // A top below 8 just before the rest and just after it means the picture rises from
            // below and sinks back down.
            Assert.True(first > 1 && last < 34 && hold[first - 1] > 8 && hold[last + 1] > 8, "comes up from below and goes back down");
            // A hold of 20 ticks must keep the picture at rest at least 10 ticks longer than a
            // hold of 0.
            Assert.True(last - first >= noHold.FindLastIndex(t => t == 8) - noHold.FindIndex(t => t == 8) + 10, "holds longer for a longer hold time");
            Assert.Contains(null, noHold.Skip(noHold.FindLastIndex(t => t == 8)));  // hides again
        }

        [Fact]
        public void OffsetAndBounceGoAcrossTheMovement()
        {
            // Moving from an offset of -25 to +25 shifts the picture 10 pixels across its
            // movement, vertically for left and horizontally for up.
            Assert.Equal(10, Track("left", 25, 10, 0, 8)[7].Value.Top - Track("left", -25, 10, 0, 8)[7].Value.Top);
            Assert.Equal(10, Track("up", 25, 10, 0, 8)[7].Value.Left - Track("up", -25, 10, 0, 8)[7].Value.Left);
            // Without bounce, the cross-movement position is constant from tick 4 on; a bounce of
            // 50 gives more than two distinct positions.
            Assert.Single(Track("left", 0, 10, 0, 12).Skip(4).Select(r => r.Value.Top).Distinct());
            Assert.True(Track("left", 0, 10, 50, 12).Skip(4).Select(r => r.Value.Top).Distinct().Count() > 2, "bounces up and down");
        }

        [Fact]
        public void XLights3TextImportSetsTheTextEffectsParameters()
        {
            Dictionary<string, string> dicParms = new Dictionary<string, string>
            {
                { "CHOICE_Text_Count1", "none" }, { "TEXTCTRL_Text_Line1", "Hello" }, { "SLIDER_Speed", "10" },
                { "SLIDER_Text_Position1", "60" }, { "CHOICE_Text_Dir1", "wavey L-R/up-down" },
            };
            string[] colors = { "#FF0000", "#00FF00", "#0000FF", "#FFFF00", "#FF00FF", "#00FFFF" };
            for (int i = 1; i <= 6; i++)
            {
                dicParms["BUTTON_Palette" + i] = colors[i - 1];
                // Only palette entries 1 and 2 are checked, so in the expected string only the
                // first two entries carry the in-use flag 1.
                dicParms["CHECKBOX_Palette" + i] = i <= 2 ? "1" : "0";
            }
            using (rgbEffectsClass fx = new rgbEffectsClass(new EffectBufferClass(10, 10)))
            {
                fx.LoadXlights3Parms("Text", dicParms);
                // The import fills in all six palette entries and writes the text effect's
                // parameters in the same string form the other tests pass to String2Parms.
                Assert.Equal("text:FFFF0000,FFFF0000,1;FF00FF00,FF00FF00,1;FF0000FF,FF0000FF,0;FFFFFF00,FFFFFF00,0;FFFF00FF,FFFF00FF,0;FF00FFFF,FF00FFFF,0;0"
                    + ":Hello|50|left|10|10|50|25", fx.Parms2String());
            }
        }
    }
}

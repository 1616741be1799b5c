/*
 * Hosts playback. A GL control draws the background picture, dimmed by the brightness track bar,
 * and then lets MainWindow draw the preview over it, while a media player plays the music whose
 * position MainWindow reads and sets. SetBackground only loads the picture into a Bitmap and marks
 * it changed; the GL texture is built during the next paint, where the control's context is
 * current. Nothing is drawn until the control's Load has run and MainWindow is set, and a user
 * close only hides the window.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using LORDotNetShared;
using OpenTK.Graphics.OpenGL;
using WMPLib;

namespace SelroVo
{
    /// <summary>
    /// The separate playback window: the preview over its background picture, the background brightness, and the music player
    /// </summary>
    public partial class FormPreviewPlay : FormBase
    {
        /// <summary>
        /// False until glControl1_Load has made the context current and set up the viewport; Paint
        /// draws nothing before then.
        /// </summary>
        private bool m_GLLoaded = false;
        /// <summary>
        /// The file last given to SetBackground, so passing the same name again reloads nothing.
        /// </summary>
        private string m_BackgroundFile;
        private Bitmap m_Background;
        /// <summary>
        /// GL texture name of the background, with 0 meaning none; GenTexture never returns 0.
        /// </summary>
        private int m_BackgroundTexture = 0;
        /// <summary>
        /// Set when the picture changes or the context is created; the next paint rebuilds the
        /// texture.
        /// </summary>
        private bool m_BackgroundChanged = false;

        public FormPreviewPlay()
        {
            InitializeComponent();
        }

        public Form1 MainWindow { get; set; }

        #region Music player
        public WMPPlayState PlayerState
        {
            get { return mediaPlayer.playState; }
        }

        /// <summary>Position of the music, in seconds</summary>
        public double PlayerTime
        {
            get { return mediaPlayer.controls.currentPosition; }
            set { mediaPlayer.controls.currentPosition = value; }
        }

        /// <summary>The music file; setting it starts playing it</summary>
        public string PlaybackFile
        {
            get { return mediaPlayer.URL; }
            set { mediaPlayer.URL = value; }
        }

        public void PausePlayback()
        {
            mediaPlayer.controls.pause();
        }

        public void UnpausePlayback()
        {
            mediaPlayer.controls.play();
        }

        public void StopPlayback()
        {
            mediaPlayer.controls.stop();
        }
        #endregion

        #region Background
        public int BackgroundBrightness
        {
            get { return trackBarBrightness.Value; }
            // A value outside the track bar's 0 to 100 range throws; a new value raises
            // ValueChanged and so reaches MainWindow.UpdateBrightness.
            set { trackBarBrightness.Value = value; }
        }

        public void SetBackground(string filename)
        {
            if (filename == m_BackgroundFile)
            {
                return;
            }
            m_BackgroundFile = filename;
            if (m_Background != null)
            {
                m_Background.Dispose();
                m_Background = null;
            }
            // A null, empty or missing file leaves m_Background null, and then no background is
            // painted.
            if (!String.IsNullOrEmpty(filename) && File.Exists(filename))
            {
                using (Image image = Image.FromFile(filename))
                {
                    // The picture is copied into a new Bitmap so the file is released when the
                    // loaded image is disposed.
                    m_Background = new Bitmap(image);
                }
            }
            // GL calls are left to the paint, where the context is current.
            m_BackgroundChanged = true;
            glControl1.Invalidate();
        }

        private void trackBarBrightness_ValueChanged(object sender, EventArgs e)
        {
            if (MainWindow != null)
            {
                MainWindow.UpdateBrightness(trackBarBrightness.Value);
            }
            glControl1.Invalidate();
        }

        // the background picture as a texture of this window's GL context, made when the picture changed
        private void LoadBackgroundTexture()
        {
            m_BackgroundChanged = false;
            if (m_BackgroundTexture != 0)
            {
                GL.DeleteTexture(m_BackgroundTexture);
                m_BackgroundTexture = 0;
            }
            if (m_Background == null)
            {
                return;
            }
            m_BackgroundTexture = GL.GenTexture();
            GL.BindTexture(TextureTarget.Texture2D, m_BackgroundTexture);
            // Locked as 32bpp ARGB, each pixel lies in memory as B, G, R, A bytes on little-endian
            // machines, which is why the upload uses Bgra.
            BitmapData data = m_Background.LockBits(new Rectangle(0, 0, m_Background.Width, m_Background.Height),
                                                    ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
                          OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
            m_Background.UnlockBits(data);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
        }

        private void PaintBackground()
        {
            if (m_BackgroundChanged)
            {
                LoadBackgroundTexture();
            }
            if (m_BackgroundTexture == 0)
            {
                return;
            }
            // The track bar's 0 to 100 becomes a colour from 0 to 1 that scales the texture, so
            // the default 20 draws the picture at 0.2 of its colours.
            float brightness = trackBarBrightness.Value / 100f;
            GL.Enable(EnableCap.Texture2D);
            GL.BindTexture(TextureTarget.Texture2D, m_BackgroundTexture);
            GL.Color3(brightness, brightness, brightness);
            GL.Begin(PrimitiveType.Quads);
            // The quad spans -1 to 1 on both axes. Texture row 0 is the bitmap's top row, so t = 0
            // goes on the top edge to keep the picture upright.
            GL.TexCoord2(0, 1); GL.Vertex2(-1, -1);
            GL.TexCoord2(1, 1); GL.Vertex2(1, -1);
            GL.TexCoord2(1, 0); GL.Vertex2(1, 1);
            GL.TexCoord2(0, 0); GL.Vertex2(-1, 1);
            GL.End();
            GL.Disable(EnableCap.Texture2D);
        }
        #endregion

        #region GL window
        public void glInvalidate()
        {
            // Refresh repaints at once, unlike the Invalidate calls elsewhere, which only queue a
            // paint.
            glControl1.SafeInvoke(d => d.Refresh());
        }

        private void glControl1_Load(object sender, EventArgs e)
        {
            m_GLLoaded = true;
            // Texture names belong to a context, so for a new context the old name is dropped and
            // the texture is rebuilt on the first paint.
            m_BackgroundTexture = 0;
            m_BackgroundChanged = true;
            glControl1.MakeCurrent();
            GL.ClearColor(Color.Black);
            SetupViewport(glControl1);
        }

        private void glControl1_Resize(object sender, EventArgs e)
        {
            SetupViewport(glControl1);
            glControl1.Invalidate();
        }

        private void glControl1_Paint(object sender, PaintEventArgs e)
        {
            if (!m_GLLoaded || MainWindow == null)
            {
                return;
            }
            try
            {
                glControl1.MakeCurrent();
            }
            catch (Exception)
            {
                // If the context cannot be made current, this frame is skipped.
                return;
            }
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            // The background is drawn first so the preview that MainWindow paints lies on top;
            // SwapBuffers then shows the finished frame.
            PaintBackground();
            MainWindow.PreviewPlay_Paint(glControl1);
            glControl1.SwapBuffers();
        }
        #endregion

        // closing the window hides it: Form1 shows it again for the next playback
        private void FormPreviewPlay_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a user close is turned into hiding; other close reasons still close the
                // form.
                e.Cancel = true;
                Hide();
            }
        }
    }
}

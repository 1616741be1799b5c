/*
 * GroupBox that paints its own frame in BorderColor, with the frame's top edge running through the
 * middle of the caption and the caption drawn over a patch of BackColor that hides the line behind
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelroVoControls
{
    /// <summary>
    /// GroupBox whose border is drawn in BorderColor.
    /// </summary>
    public class PE_GroupBox : GroupBox
    {
        private Color m_BorderColor = Color.Black;

        /// <summary>
        /// The designer does not store BorderColor while it is Black.
        /// </summary>
        [DefaultValue(typeof(Color), "Black")]
        public Color BorderColor
        {
            get { return m_BorderColor; }
            set
            {
                m_BorderColor = value;
                // Repaints at once so the new colour shows.
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Size textSize = TextRenderer.MeasureText(e.Graphics, Text, Font);
            // Half the caption height, so the top line of the frame passes through the middle of
            // the text.
            int top = textSize.Height / 2;

            e.Graphics.Clear(BackColor);
            using (Pen pen = new Pen(m_BorderColor))
            {
                e.Graphics.DrawRectangle(pen, 0, top, Width - 1, Height - top - 1);
            }

            if (!string.IsNullOrEmpty(Text))
            {
                Rectangle textRect = new Rectangle(6, 0, textSize.Width, textSize.Height);
                using (Brush brush = new SolidBrush(BackColor))
                {
                    // Covers the frame line behind the caption, which starts 6 pixels in from the
                    // left edge.
                    e.Graphics.FillRectangle(brush, textRect);
                }
                TextRenderer.DrawText(e.Graphics, Text, Font, textRect, Enabled ? ForeColor : SystemColors.GrayText);
            }
        }
    }
}

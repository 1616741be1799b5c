using System;
using System.Drawing;

namespace SelroVo
{
    /// <summary>
    /// An effect thumbnail in the left window: the effect and where it is drawn, in pixels of the window
    /// </summary>
    public class VisualEffectsMenuItem
    {
        private Rectangle m_Bounds;

        public VisualEffectsMenuItem(string effect, int x, int y, int width, int height)
        {
            Effect = effect;
            m_Bounds = new Rectangle(x, y, width, height);
        }

        public string Effect { get; private set; }

        public bool Contains(int x, int y)
        {
            // Includes the left and top edges but not the right and bottom, so thumbnails placed
            // edge to edge never both claim a point.
            return m_Bounds.Contains(x, y);
        }
    }
}

// Stand-in for HtmlRenderer: draws the text of the simple HTML that EffectText builds.
using System;
using System.Drawing;
using System.Drawing.Text;

namespace HtmlRenderer
{
    public class CssData
    {
        public static CssData Parse(string stylesheet, bool combineWithDefault)
        {
            throw new NotImplementedException("issue 2");
        }
    }

    public static class HtmlRender
    {
        public static Image RenderToImageGdiPlus(string html, int maxWidth, int maxHeight, TextRenderingHint textRenderingHint, CssData cssData)
        {
            throw new NotImplementedException("issue 2");
        }
    }
}

// Stand-in for HtmlRenderer (CssData, HtmlRender): draws the text of the simple HTML that EffectText builds,
// e.g. <div class='PEMAIN'>text</div>, in the font size (px) and colour the style sheet gives that element,
// into an image sized to the text. Tags inside the text are left out; entities are decoded.
// Only the members EffectText calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Net;
using System.Text.RegularExpressions;

namespace HtmlRenderer
{
    public class CssData
    {
        // rules in the order of the style sheet: selector -> declarations (property -> value)
        private readonly List<KeyValuePair<string, Dictionary<string, string>>> m_rules = new List<KeyValuePair<string, Dictionary<string, string>>>();

        /// <summary>Reads "selector, selector { property: value; ... }" rules (what the rules leave open GetValue leaves null).</summary>
        public static CssData Parse(string stylesheet, bool combineWithDefault)
        {
            CssData css = new CssData();
            foreach (Match rule in Regex.Matches(stylesheet, @"([^{}]+)\{([^}]*)\}"))
            {
                Dictionary<string, string> declarations = new Dictionary<string, string>();
                foreach (string declaration in rule.Groups[2].Value.Split(';'))
                {
                    int colon = declaration.IndexOf(':');
                    if (colon > 0)
                    {
                        declarations[declaration.Substring(0, colon).Trim().ToLowerInvariant()] = declaration.Substring(colon + 1).Trim();
                    }
                }
                foreach (string selector in rule.Groups[1].Value.Split(','))
                {
                    css.m_rules.Add(new KeyValuePair<string, Dictionary<string, string>>(selector.Trim(), declarations));
                }
            }
            return css;
        }

        /// <summary>The value the rules ("tag" or "tag.class") give an element (tag is empty for bare text), or null.</summary>
        internal string GetValue(string tag, string cssClass, string property)
        {
            string value = null;
            foreach (KeyValuePair<string, Dictionary<string, string>> rule in m_rules)
            {
                string s = rule.Key;
                if (tag.Length > 0 && (s == tag || s == tag + "." + cssClass) && rule.Value.ContainsKey(property))
                {
                    value = rule.Value[property];
                }
            }
            return value;
        }
    }

    public static class HtmlRender
    {
        /// <summary>Draws the text of html on a transparent image just big enough for it (EffectText gives no maximum size).</summary>
        public static Image RenderToImageGdiPlus(string html, int maxWidth, int maxHeight, TextRenderingHint textRenderingHint, CssData cssData)
        {
            Match element = Regex.Match(html, @"^\s*<(\w+)([^>]*)>");
            string tag = element.Success ? element.Groups[1].Value.ToLowerInvariant() : string.Empty;
            Match classAttribute = Regex.Match(element.Groups[2].Value, @"class\s*=\s*['""]?([\w-]+)");
            string cssClass = classAttribute.Success ? classAttribute.Groups[1].Value : string.Empty;

            string text = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, "<[^>]*>", string.Empty), @"\s+", " ").Trim());

            string fontSize = cssData.GetValue(tag, cssClass, "font-size") ?? "16px";
            string color = cssData.GetValue(tag, cssClass, "color") ?? "black";

            using (Font font = new Font(FontFamily.GenericSansSerif, Convert.ToSingle(fontSize.Replace("px", string.Empty).Trim(), System.Globalization.CultureInfo.InvariantCulture), GraphicsUnit.Pixel))
            using (SolidBrush brush = new SolidBrush(ColorTranslator.FromHtml(color)))
            {
                Size size;
                using (Bitmap measure = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(measure))
                {
                    SizeF textSize = g.MeasureString(text, font, PointF.Empty, StringFormat.GenericTypographic);
                    size = new Size(Math.Max(1, (int)Math.Ceiling(textSize.Width)), Math.Max(1, (int)Math.Ceiling(font.GetHeight(g))));
                }

                Bitmap image = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.Transparent);
                    g.TextRenderingHint = textRenderingHint;
                    g.DrawString(text, font, brush, PointF.Empty, StringFormat.GenericTypographic);
                }
                return image;
            }
        }
    }
}

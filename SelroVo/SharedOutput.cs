/*
 * Draws the lights of props as OpenGL quads and can mirror the same intensities to lighting
 * hardware through CommClient. PaintPreview walks the sequence props for one tick and sends each
 * traditional or RGB prop to its own painter. PaintMix samples a mixer's colour buffer for each
 * node, and maps group layouts onto buffer coordinates. Both entry points emit all quads between a
 * single GL.Begin and GL.End, and wrap every channel write between StartBlock and SendBlock.
 * SetScaleForEffectPlayback multiplies an orthographic projection around a prop's bounds into the
 * current matrix and returns a half-size rectangle of the shape the painters take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenteTro;
using System.ComponentModel;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using LORDotNetShared;

namespace SelroVo
{
    public static class SharedOutput
    {
        /// <summary>
        /// Passes the channel's device type (cast to int), network, unit and circuit straight
        /// through with the intensity. Callers include these writes in the StartBlock/SendBlock
        /// bracket of the current frame.
        /// </summary>
        public static void SetLightingChannel(ChannelStruct ch, byte intensity)
        {
            CommClient.SetChannel((int)ch.devtype, ch.netnum, ch.unitnum, ch.circuit, intensity);
        }

        /// <summary>
        /// This generator is shared by all calls and is used only to decide which twinkle lights
        /// show in the preview.
        /// </summary>
        static Random random = new Random();

        // Paint the given node with the color given at position corresponding to physical position.
        public static void PaintPropNode(PropNodeClass node, List<Color> colorList, RectangleF sizeAndOffset)
        {
            // Each screen coordinate takes colorList[j % colorList.Count], so a short list repeats
            // across the coordinates. For example, two colours over five coordinates give c0, c1,
            // c0, c1, c0. The modulo requires the list to be non-empty whenever the node has
            // coordinates.
            Int32 NodeCount = node.ScreenCoords.Count;
            for (Int32 j = 0; j < NodeCount; j++)
            {
                float x = node.ScreenCoords[j].ScreenX + sizeAndOffset.X;
                float y = node.ScreenCoords[j].ScreenY + sizeAndOffset.Y;
                // previewBrightness scales each coordinate separately, so one node can show
                // several dimmer or brighter copies of the same colour.
                Color c = ColorUtils.Darken(colorList[j % colorList.Count], node.ScreenCoords[j].previewBrightness);
                // Pure black quads are skipped entirely, which leaves the background visible and
                // saves vertices.
                if (c.R > 0 || c.G > 0 || c.B > 0)
                {
                    GL.Color3(c);
                    // Width and Height act as half-extents, so the quad spans x±Width and
                    // y±Height. These vertices only draw correctly inside a GL.Begin(Quads) opened
                    // by the caller.
                    GL.Vertex2(x - sizeAndOffset.Width, y - sizeAndOffset.Height);
                    GL.Vertex2(x + sizeAndOffset.Width, y - sizeAndOffset.Height);
                    GL.Vertex2(x + sizeAndOffset.Width, y + sizeAndOffset.Height);
                    GL.Vertex2(x - sizeAndOffset.Width, y + sizeAndOffset.Height);
                }
            }
        }

        /// <summary>
        /// Channel numbers for the sequence advance across all nodes through Chan. The Node type
        /// uses one channel per colour in TraditionalColorList, while Strobe and Twinkle use one
        /// channel per node.
        /// </summary>
        private static void PaintPreviewTraditional(SequencePropBase seqprop, PropClass prop, Int32 tick, RectangleF sizeAndOffset, bool sendLightingCommands)
        {
            int Chan = 0;
            foreach (PropNodeClass node in prop.NodeList)
            {
                if (node != null)
                {
                    List<Color> colorList = new List<Color>();
                    switch (prop.TraditionalType)
                    {
                        case PropTraditionalType.Node:
                            for (int i = 0; i < prop.TraditionalColorList.Count; i++)
                            {
                                // Chan indexes the sequence prop's channels cumulatively, while i
                                // indexes the node's own Channels. For example, with three
                                // colours, the second node reads sequence channels 3, 4 and 5 and
                                // writes to node.Channels[0..2].
                                byte intens = seqprop.GetCompositeIntensity(Chan, tick);
                                Chan++;
                                // This converts to the 0..1 range Darken takes. For example, an
                                // intensity of 128 becomes about 0.502.
                                float fIntens = intens / 255.0f;
                                colorList.Add(ColorUtils.Darken(prop.TraditionalColorList[i], fIntens));
                                if (sendLightingCommands)
                                {
                                    // The hardware receives the LED-corrected byte, while the
                                    // preview above uses the raw intensity.
                                    SetLightingChannel(node.Channels[i], prop.CorrectLedBrightness(intens));
                                }
                            }
                            break;
                        case PropTraditionalType.Strobe:
                            // A single channel drives every colour of a strobe node, and only
                            // Channels[0] is sent to hardware.
                            byte theIntensity = seqprop.GetCompositeIntensity(Chan, tick);
                            Chan++;
                            float floatIntensity = theIntensity / 255.0f;
                            for (int i = 0; i < prop.TraditionalColorList.Count; i++)
                            {
                                colorList.Add(ColorUtils.Darken(prop.TraditionalColorList[i], floatIntensity));
                            }
                            if (sendLightingCommands)
                            {
                                SetLightingChannel(node.Channels[0], prop.CorrectLedBrightness(theIntensity));
                            }
                            break;
                        case PropTraditionalType.Twinkle:
                            byte twinkleIntensity = seqprop.GetCompositeIntensity(Chan, tick);
                            Chan++;
                            for (int i = 0; i < prop.TraditionalColorList.Count; i++)
                            {
                                // A colour lights only at full intensity 255, and then only with a
                                // 1-in-7 chance on each paint. Any lower level shows black, so the
                                // preview flickers randomly rather than dimming.
                                if ((twinkleIntensity == 255) && (random.Next(7) == 0))
                                {
                                    colorList.Add(prop.TraditionalColorList[i]);
                                }
                                else
                                {
                                    colorList.Add(Color.Black);
                                }
                            }
                            if (sendLightingCommands)
                            {
                                SetLightingChannel(node.Channels[0], twinkleIntensity);
                            }
                            break;
                    }
                    // A TraditionalType not handled above leaves the list empty, and the node is
                    // then skipped. This also keeps the modulo in PaintPropNode from seeing a zero
                    // count.
                    if (colorList.Count > 0)
                    {
                        PaintPropNode(node, colorList, sizeAndOffset);
                    }
                }
            }
        }

        /// <summary>
        /// Each node consumes three sequence channels starting at Chan, and offsetR/G/B pick the
        /// order within that triple. For example, with offsets 1, 0, 2, the second node reads red
        /// from 4, green from 3 and blue from 5.
        /// </summary>
        private static void PaintPreviewRGB(SequencePropBase seqprop, PropClass prop, Int32 tick, RectangleF sizeAndOffset, bool sendLightingCommands)
        {
            int Chan = 0;
            foreach (PropNodeClass node in prop.NodeList)
            {
                if (node != null)
                {
                    // This three-argument FromArgb gives alpha 255. Each intensity byte becomes
                    // one colour component.
                    Color PreviewColor = Color.FromArgb(seqprop.GetCompositeIntensity(Chan + prop.offsetR, tick), 
                                                        seqprop.GetCompositeIntensity(Chan + prop.offsetG, tick),
                                                        seqprop.GetCompositeIntensity(Chan + prop.offsetB, tick));
                    if (sendLightingCommands)
                    {
                        // The same offsets also index the node's own channel list, so hardware
                        // order matches the sequence order.
                        SetLightingChannel(node.Channels[prop.offsetR], prop.CorrectLedBrightness(PreviewColor.R));
                        SetLightingChannel(node.Channels[prop.offsetG], prop.CorrectLedBrightness(PreviewColor.G));
                        SetLightingChannel(node.Channels[prop.offsetB], prop.CorrectLedBrightness(PreviewColor.B));
                    }
                    // Chan advances by three for every non-null node, whatever the offsets are.
                    Chan += 3;

                    // This repeats the PaintPropNode drawing with one colour for all coordinates,
                    // including the skip for black.
                    Int32 NodeCount = node.ScreenCoords.Count;
                    for (Int32 j = 0; j < NodeCount; j++)
                    {
                        float x = node.ScreenCoords[j].ScreenX + sizeAndOffset.X;
                        float y = node.ScreenCoords[j].ScreenY + sizeAndOffset.Y;
                        Color c = ColorUtils.Darken(PreviewColor, node.ScreenCoords[j].previewBrightness);
                        if (c.R > 0 || c.G > 0 || c.B > 0)
                        {
                            GL.Color3(c);
                            GL.Vertex2(x - sizeAndOffset.Width, y - sizeAndOffset.Height);
                            GL.Vertex2(x + sizeAndOffset.Width, y - sizeAndOffset.Height);
                            GL.Vertex2(x + sizeAndOffset.Width, y + sizeAndOffset.Height);
                            GL.Vertex2(x - sizeAndOffset.Width, y + sizeAndOffset.Height);
                        }
                    }
                }
            }
        }

        /* ---------------------------------------------------------------------------*/
        /* Paintpreview                  */
        /* Parameters : BindingList<SequencePropBase> SeqPropList*/
        /*              tick : time in 48ths of second. */
        /* Return     :  none*/
        /* When called this function will run through all props in the sequence             */
        /* and paint them to their current state at the given tick.  This paints the preview*/
        /* to the previewframe panel and optionally sends the states to the hardware.       */
        /* ---------------------------------------------------------------------------*/
        public static void PaintPreview(BindingList<SequencePropBase> SeqPropList, Int32 tick, Size winsize, bool sendLightingCommands)
        {
            // Every SetChannel call made while painting this frame falls between StartBlock here
            // and SendBlock at the end.
            if (sendLightingCommands)
            {
                CommClient.StartBlock();
            }

            // One Begin/End pair covers all props. The painters only set colours and vertices,
            // since GL.Begin calls cannot be nested.
            GL.Begin(PrimitiveType.Quads);
            RectangleF sizeAndOffset = new RectangleF();
            sizeAndOffset.X = 0; // No offset for time domain playback
            sizeAndOffset.Y = 0; // No offset for time domain playback

            foreach (SequencePropBase seqprop in SeqPropList)
            {
                // A prop that still needs recalculation is neither drawn nor sent to hardware this
                // frame.
                if (!seqprop.NeedsRecalc())
                {
                    // Anything other than a PropClass, such as a group, is skipped in time-domain
                    // preview.
                    PropClass prop = seqprop.PropOrGroup as PropClass; 
                    if (prop != null) 
                    {
                        // The bulb half-size is PreviewBulbSize divided by the window size in
                        // pixels. For example, a bulb size of 4 in an 800×600 window gives 0.005
                        // by about 0.00667.
                        sizeAndOffset.Width = (float)prop.PreviewBulbSize / winsize.Width;
                        sizeAndOffset.Height = (float)prop.PreviewBulbSize / winsize.Height;

                        bool OkToPaint = false;
                        try
                        {
                            // TryEnter does not wait. If another thread holds the lock on this
                            // sequence prop, the prop is skipped for this frame rather than
                            // stalling the paint. OkToPaint becomes true only when the lock is
                            // taken, and the finally block releases it only in that case.
                            System.Threading.Monitor.TryEnter(seqprop, ref OkToPaint);

                            if (OkToPaint)
                            {
                                switch (prop.StringType)
                                {
                                    case PropStringType.Traditional:
                                        PaintPreviewTraditional(seqprop, prop, tick, sizeAndOffset, sendLightingCommands);
                                        break;

                                    case PropStringType.RGB:
                                    case PropStringType.RGBFlat:
                                        PaintPreviewRGB(seqprop, prop, tick, sizeAndOffset, sendLightingCommands);
                                        break;
                                }
                            }
                        }
                        finally
                        {
                            if (OkToPaint)
                                System.Threading.Monitor.Exit(seqprop);
                        }
                    }
                }
            }
            // The quads are closed before the hardware block is sent, so drawing and sending stay
            // in the same order on every frame.
            GL.End();

            if (sendLightingCommands)
            {
                CommClient.SendBlock();
            }
        }

        /// <summary>
        /// Turns one mixed effect colour into a node colour list and, optionally, channel writes.
        /// Traditional lights get a brightness derived from the effect colour, and RGB lights take
        /// the colour directly.
        /// </summary>
        private static void PaintPropNodeMix(PropNodeClass node, PropClass prop, Color effectColor, RectangleF sizeAndOffset, bool sendLightingCommands)
        {
            List<Color> EffectColorList = new List<Color>();

            if (prop.StringType == PropStringType.Traditional)
            {
                switch (prop.TraditionalType)
                {
                    case PropTraditionalType.Node:
                        for (int i = 0; i < prop.TraditionalColorList.Count; i++)
                        {
                            Color NodeColor = prop.TraditionalColorList[i];
                            float Brightness = ColorUtils.ApplyEffectColorToTradLight(effectColor, NodeColor);
                            EffectColorList.Add(ColorUtils.Darken(NodeColor, Brightness));
                            if (sendLightingCommands)
                            {
                                // The brightness must stay within 0..1 because Convert.ToByte
                                // rounds to the nearest value and throws above 255. For example,
                                // 0.5 gives 127.5, which becomes 128.
                                SetLightingChannel(node.Channels[i], prop.CorrectLedBrightness(Convert.ToByte(Brightness * 255)));
                            }
                        }
                        break;

                    case PropTraditionalType.Strobe:
                        // GetBrightness is the HSL lightness on a 0..1 scale. For example, pure
                        // red (255, 0, 0) gives 0.5, so the strobe runs at half level.
                        float fBrightness = effectColor.GetBrightness();
                        // All Nodes gets effect brightness serving as white intensity
                        for (int i = 0; i < prop.TraditionalColorList.Count; i++)
                        {
                            EffectColorList.Add(ColorUtils.Darken(prop.TraditionalColorList[i], fBrightness));
                        }

                        if (sendLightingCommands)
                        {
                            SetLightingChannel(node.Channels[0], prop.CorrectLedBrightness(Convert.ToByte(fBrightness * 255)));
                        }
                        break;

                    case PropTraditionalType.Twinkle:
                        // A twinkle node paints black during effect playback, and no channel is
                        // sent for it.
                        EffectColorList.Add(Color.Black);
                        break;
               }
            }
            else
            {
                 // Colored Light
                 // Replace RGB component with effectColor.
                 EffectColorList.Add(effectColor);
                 // The effect colour's components go to the hardware channels unchanged apart from
                 // LED correction. The single-entry list then colours every coordinate, still
                 // darkened by previewBrightness.
                 if (sendLightingCommands)
                 {
                     SetLightingChannel(node.Channels[prop.offsetR], prop.CorrectLedBrightness(effectColor.R));
                     SetLightingChannel(node.Channels[prop.offsetG], prop.CorrectLedBrightness(effectColor.G));
                     SetLightingChannel(node.Channels[prop.offsetB], prop.CorrectLedBrightness(effectColor.B));
                 }
             }
            PaintPropNode(node, EffectColorList, sizeAndOffset);
        }

        public static void PaintMix(IPropPlayback mixer, MixChannel mixIdx, RectangleF sizeAndOffset, bool sendLightingCommands)
        {
            // The mixer stays locked for the whole frame, so any other code that locks the same
            // mixer cannot run while the pixels are being sampled.
            lock (mixer)
            {
                if (sendLightingCommands)
                {
                    CommClient.StartBlock();
                }
                GL.Begin(PrimitiveType.Quads);
                // For a single prop, each node's BufferX and BufferY index the mixer buffer
                // directly.
                if (mixer.PropOrGroup is PropClass)
                {
                    PropClass prop = (PropClass)mixer.PropOrGroup;
                    foreach (PropNodeClass node in prop.NodeList)
                    {
                        if (node != null)
                        {
                            Color organizerPixel = mixer.GetMixedColor(mixIdx, node.BufferX, node.BufferY);
                            PaintPropNodeMix(node, prop, organizerPixel, sizeAndOffset, sendLightingCommands);
                        }
                    }
                }
                else if (mixer.PropOrGroup is PropGroup)
                {
                    PropGroup group = (PropGroup)mixer.PropOrGroup;
                    List<PropClass> plist = group.GetPropList();
                    switch (group.Arrangement)
                    {
                        case PropGroupArrangement.Horizontal:
                            {
                                // Props sit side by side in the buffer, so each prop is shifted
                                // right by the summed widths of the props before it. For example,
                                // with widths 10 and 20, the third prop starts at x = 30.
                                int offset = 0;
                                for (int p = 0; p < plist.Count; p++)
                                {
                                    foreach (PropNodeClass node in plist[p].NodeList)
                                    {
                                        if (node != null)
                                        {
                                           Color organizerPixel = mixer.GetMixedColor(mixIdx, node.BufferX + offset, node.BufferY);
                                           PaintPropNodeMix(node, plist[p], organizerPixel, sizeAndOffset, sendLightingCommands);
                                        }
                                    }
                                    offset += plist[p].BufferWi;
                                }
                            }
                            break;
                        case PropGroupArrangement.Vertical:
                            {
                                // Props are stacked in the buffer, so each prop is shifted by the
                                // summed heights of the props before it.
                                int offset = 0;
                                for (int p = 0; p < plist.Count; p++)
                                {
                                    foreach (PropNodeClass node in plist[p].NodeList)
                                    {
                                        if (node != null)
                                        {
                                            Color organizerPixel = mixer.GetMixedColor(mixIdx, node.BufferX, node.BufferY + offset);
                                            PaintPropNodeMix(node, plist[p], organizerPixel, sizeAndOffset, sendLightingCommands);
                                        }
                                    }
                                    offset += plist[p].BufferHt;
                                }
                            }
                            break;
                        case PropGroupArrangement.ByPosition:
                            {
                                // Only the first screen coordinate of a node is sampled. Its
                                // position relative to the group's left and bottom boundary is
                                // scaled and truncated. For example, ScreenX 12.7 with left 10 and
                                // a multiplier of 4 gives 10.8, which becomes 10.
                                int mult = group.PreviewResMultiplier;
                                for (int p = 0; p < plist.Count; p++)
                                {
                                    foreach (PropNodeClass node in plist[p].NodeList)
                                    {
                                        if (node != null)
                                        {
                                            int x = (int)((node.ScreenCoords[0].ScreenX - group.propBoundaryLeft) * mult);
                                            int y = (int)((node.ScreenCoords[0].ScreenY - group.propBoundaryBottom) * mult);
                                            Color organizerPixel = mixer.GetMixedColor(mixIdx, x, y);
                                            PaintPropNodeMix(node, plist[p], organizerPixel, sizeAndOffset, sendLightingCommands);
                                        }
                                   }
                                }
                            }
                            break;
                    }
                }
                // The quads are closed before SendBlock, and both steps still happen under the
                // mixer lock.
                GL.End();
                if (sendLightingCommands)
                {
                    CommClient.SendBlock();
                }
            }
        }

        /* ---------------------------------------------------------------------------*/
        /* SetScaleForEffectPlayback                  */
        /* Parameters : propOrGroup */
        /* Return     :  none*/
        /* This function sets the scale factor for displaying result of effect playback.            */
        /* ---------------------------------------------------------------------------*/
        public static RectangleF SetScaleForEffectPlayback(IPropOrGroup PropOrGroup, Size ctrlSize)
        {
            RectangleF sizeAndOffset = new RectangleF();
            sizeAndOffset.X = 0; // No offset for time domain playback
            sizeAndOffset.Y = 0; // No offset for time domain playback

            if (PropOrGroup != null)
            {
                double left = PropOrGroup.propBoundaryLeft;
                double right = PropOrGroup.propBoundaryRight;
                double bottom = PropOrGroup.propBoundaryBottom;
                double top = PropOrGroup.propBoundaryTop;

                // The 0.001 floor keeps a single-point prop from producing a zero-size span and a
                // zero-width projection.
                double width = Math.Max(0.001, right - left);
                double height = Math.Max(0.001, top - bottom);
                // Each side first gets a margin of 1/15 of its own span, and the shorter axis is
                // then padded toward the longer one. For example, width 30 and height 10 give
                // x-ventilation 2 and y-ventilation about 10.667, for spans of 34 by about 31.33.
                double xventilation = width / 15d;
                double yventilation = height / 15d;

                if (width > height)
                    yventilation += (width - height) / 2;
                else
                    xventilation += (height - width) / 2;

                // size of each real pixel.. so they don't overlap
                sizeAndOffset.Width = (float)(width + xventilation * 2) * PropOrGroup.EffectBulbSize / ctrlSize.Width;
                // For example, a span of about 31.33 with EffectBulbSize 0.5 in a 400-pixel-tall
                // control gives a half-height of about 0.039 world units.
                sizeAndOffset.Height = (float)(height + yventilation * 2) * PropOrGroup.EffectBulbSize / ctrlSize.Height;

                // GL.Ortho multiplies into the current matrix. The caller needs the projection
                // matrix selected and reset first, or repeated calls will compound.
                GL.Ortho(left - xventilation, right + xventilation, bottom - yventilation, top + yventilation, -1, 1);
            }

            // A null prop returns a zero-size rectangle and leaves the projection unchanged.
            return sizeAndOffset;
        }

    } // Class
}// namespace

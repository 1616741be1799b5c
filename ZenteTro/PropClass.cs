/*
 * Turns a prop's saved layout and wiring settings into nodes that each have a buffer cell, light
 * channels and a preview position. Init builds NodeList string by string and gives each node one
 * local point in -0.5..0.5. Each PropNodeClass then places its ScreenPoints by the prop's
 * rotation, scale and offset, and Init gathers their boxes into the prop's boundaries. A
 * ScreenPoint keeps its unplaced coordinates and changes its screen values only when
 * UpdateScreenCoordinates runs, so placement changes show only after that call or a new Init.
 */
using System;
using System.Collections.Generic;

using LORDotNetShared;
using System.Xml.Serialization;
using System.Linq;

namespace ZenteTro
{
    /// <summary>
    /// One unplaced point (baseX, baseY) and its placed screen position; the constructor copies the
    /// base values to ScreenX/ScreenY unchanged and caps brightness at 1, with no lower clamp.
    /// </summary>
    public class ScreenPoint
    {
        private double baseX, baseY;

        public float ScreenX { get; private set; }
        public float ScreenY { get; private set; }
        public float previewBrightness { get; private set; }

        public ScreenPoint(double x, double y, float brightness = 1)
        {
            baseX = x;
            baseY = y;
            ScreenX = (float)x;
            ScreenY = (float)y;
            previewBrightness = Math.Min(1, brightness);
        }

        /// <summary>
        /// Changes only the base point; ScreenX/ScreenY keep their old values until
        /// UpdateScreenCoordinates runs again.
        /// </summary>
        internal void UpdateBase(double x, double y)
        {
            baseX = x;
            baseY = y;
        }

        public void UpdateScreenCoordinates(PropClass prop)
        {
            // Freeform points ignore Rotation and both scales: only the offsets are added.
            if (prop.IsFreeform)
            {
                //Freeform point
                ScreenX = (float)(prop.offsetX + baseX);
                ScreenY = (float)(prop.offsetY + baseY);
            }
            else
            {
                //Fixed point. Rotate first, then Scale, then translate
                double rotatedX = baseX * Math.Cos(prop.Radians) -
                                    baseY * Math.Sin(prop.Radians);
                double rotatedY = baseY * Math.Cos(prop.Radians) +
                                    baseX * Math.Sin(prop.Radians);

                // Scale applies after rotation, so ScaleX stretches the screen x axis. Base (0.5,
                // 0) at Rotation 90 rotates to about (0, 0.5); with ScaleY 2 and offsetY 0.1,
                // ScreenY is 1.1 and ScaleX has almost no effect.
                ScreenX = (float)(prop.offsetX + prop.ScaleX * rotatedX);
                ScreenY = (float)(prop.offsetY + prop.ScaleY * rotatedY);
            }
        }
    }

    /// <summary>
    /// One node of a prop: its cell in the effect buffer, the channels it drives and the preview
    /// points drawn for it. Its boundaries are set only by UpdateScreenCoordinates.
    /// </summary>
    public class PropNodeClass
    {
        public readonly List<ScreenPoint> ScreenCoords = new List<ScreenPoint>();

        public PropNodeClass(int StringNumber, int ChanCount, int x, int y)
        {
            this.StringNum = StringNumber;
            this.Channels = new ChannelStruct[ChanCount];
            this.BufferX = x;
            this.BufferY = y;
        }

        public int ChannelCount
        {
            get
            {
                return Channels != null ? Channels.Length : 0;
            }
        }

        public int BufferX { get; set; }
        public int BufferY { get; set; }
        public ChannelStruct[] Channels { get; private set; }

        public int StringNum { get; private set; }

        public float nodeBoundaryLeft { get; private set; }
        public float nodeBoundaryRight { get; private set; }
        public float nodeBoundaryBottom { get; private set; }
        public float nodeBoundaryTop { get; private set; }

        public void AppendScreenCoord(float x, float y, float brightness = 1)
        {
            ScreenCoords.Add(new ScreenPoint(x, y, brightness));
        }

        public void UpdateScreenCoordinates(PropClass prop)
        {
            // With no points, the node claims the whole -1..1 preview.
            if (ScreenCoords.Count == 0)
            {
                nodeBoundaryLeft = -1;
                nodeBoundaryRight = 1;
                nodeBoundaryBottom = -1;
                nodeBoundaryTop = 1;
            }
            else
            {
                // The inverted start lets the first point set the box. The starting values stay in
                // the Min/Max, though, so left never ends above 1 and right never below -1, and
                // likewise for bottom and top. The box therefore fits exactly only when all points
                // lie in -1..1.
                nodeBoundaryLeft = 1;
                nodeBoundaryRight = -1;
                nodeBoundaryBottom = 1;
                nodeBoundaryTop = -1;

                foreach (ScreenPoint spv in ScreenCoords)
                {
                    spv.UpdateScreenCoordinates(prop);

                    nodeBoundaryLeft = Math.Min(nodeBoundaryLeft, spv.ScreenX);
                    nodeBoundaryRight = Math.Max(nodeBoundaryRight, spv.ScreenX);
                    nodeBoundaryBottom = Math.Min(nodeBoundaryBottom, spv.ScreenY);
                    nodeBoundaryTop = Math.Max(nodeBoundaryTop, spv.ScreenY);
                }
            }

        }

        /// <summary>
        /// Fills one channel slot. idx must be below the ChanCount given to the constructor, and
        /// circuit is narrowed to short.
        /// </summary>
        public void SetChannel(int idx, LORDeviceType devtype, int netnum, byte unitnum, int circuit)
        {
            Channels[idx].devtype = devtype;
            Channels[idx].netnum = netnum;
            Channels[idx].unitnum = unitnum;
            Channels[idx].circuit = (short)circuit;
        }
    }

    public class PropClass : SharedObjectBase, IPropOrGroup
    {
        public PropClass()
            : base()
        {
            SetDefaults();
        }

        public PropClass(string newid)
            : base(newid)
        {
            SetDefaults();
        }

        /// <summary>
        /// Both constructors call this. Network and TraditionalType keep their default values, and
        /// NodeList starts empty, so TotalChannels is 0 until Init.
        /// </summary>
        private void SetDefaults()
        {
            SequenceMethod = PropSequenceMethod.PixelEditor;
            StringType = PropStringType.RGB;
            ShapeType = PropShapeType.Line;
            StringCount = 1;
            NodesPerString = 1;
            ColorOrder = "RGB";
            TraditionalColors = "White";
            DeviceType = LORDeviceType.LOR;
            Unit = 1;
            StartCircuit = 1;
            ScaleX = 1;
            ScaleY = 1;
            Gamma = 1;
            EffectBulbSize = 1;
            PreviewBulbSize = 2;
            NodeList = new List<PropNodeClass>();
            TraditionalColorList = new List<System.Drawing.Color>();
        }

        #region Saved settings

        public PropSequenceMethod SequenceMethod { get; set; }
        public PropStringType StringType { get; set; }
        public PropShapeType ShapeType { get; set; }
        public PropTraditionalType TraditionalType { get; set; }

        /// <summary>Line: strings end to end; Matrix: one column per string</summary>
        public int StringCount { get; set; }
        public int NodesPerString { get; set; }

        /// <summary>Order of the colour channels of an RGB node, e.g. "RGB" or "GRB"</summary>
        public string ColorOrder { get; set; }

        /// <summary>Colours of a traditional node, comma separated (HTML colour names or #RRGGBB)</summary>
        public string TraditionalColors { get; set; }

        /// <summary>First channel of the prop; the others follow it on the same network and unit</summary>
        public LORDeviceType DeviceType { get; set; }
        public int Network { get; set; }
        public byte Unit { get; set; }
        public int StartCircuit { get; set; }

        /// <summary>Placement in the preview (-1..1 each way): the nodes (-0.5..0.5) are turned by Rotation (degrees), scaled, then moved by the offsets</summary>
        public bool IsFreeform { get; set; }
        public double offsetX { get; set; }
        public double offsetY { get; set; }
        public double Rotation { get; set; }
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }

        /// <summary>LED brightness correction: output = 255 * (intensity / 255) ^ Gamma</summary>
        public double Gamma { get; set; }

        public int EffectBulbSize { get; set; }
        public int PreviewBulbSize { get; set; }

        #endregion

        public double Radians
        {
            get { return Rotation * Math.PI / 180; }
        }

        public int BufferWi
        {
            // Matrix has one column per string and one row per node; Line puts all nodes in one
            // row. Three strings of 50 nodes give 3x50 as a matrix and 150x1 as a line.
            get { return (ShapeType == PropShapeType.Matrix) ? StringCount : StringCount * NodesPerString; }
        }

        public int BufferHt
        {
            get { return (ShapeType == PropShapeType.Matrix) ? NodesPerString : 1; }
        }

        [XmlIgnore]
        public float propBoundaryLeft { get; private set; }
        [XmlIgnore]
        public float propBoundaryRight { get; private set; }
        [XmlIgnore]
        public float propBoundaryBottom { get; private set; }
        [XmlIgnore]
        public float propBoundaryTop { get; private set; }

        [XmlIgnore]
        public List<PropNodeClass> NodeList { get; private set; }

        [XmlIgnore]
        public List<System.Drawing.Color> TraditionalColorList { get; private set; }

        /// <summary>
        /// Position of each colour in ColorOrder: "GRB" gives R 1, G 0, B 2, and a missing letter
        /// gives -1.
        /// </summary>
        public int offsetR { get { return ColorOrder.IndexOf('R'); } }
        public int offsetG { get { return ColorOrder.IndexOf('G'); } }
        public int offsetB { get { return ColorOrder.IndexOf('B'); } }

        public int TotalChannels()
        {
            return NodeList.Sum(node => node.ChannelCount);
        }

        public byte CorrectLedBrightness(byte intensity)
        {
            // Gamma 2 maps 128 to round(255 * (128/255)^2) = round(64.25) = 64. Gamma 1 leaves
            // values unchanged, and 255 stays 255 for any Gamma. Math.Round rounds halves to even.
            return (byte)Math.Round(255 * Math.Pow(intensity / 255.0, Gamma));
        }

        /// <summary>
        /// Builds NodeList from the saved settings: buffer position, screen position and channels of every node
        /// </summary>
        public void Init()
        {
            // Rebuilt first; an entry that ColorTranslator.FromHtml can't read throws here, before
            // NodeList is replaced.
            TraditionalColorList = TraditionalColors.Split(',').Select(c => System.Drawing.ColorTranslator.FromHtml(c.Trim())).ToList();

            int chanPerNode;
            // Every non-Traditional string type uses three channels per node. A Traditional prop
            // of type Node gets one channel per listed colour, and any other Traditional type gets
            // one channel.
            if (StringType != PropStringType.Traditional)
            {
                chanPerNode = 3;
            }
            else if (TraditionalType == PropTraditionalType.Node)
            {
                chanPerNode = TraditionalColorList.Count;
            }
            else
            {
                chanPerNode = 1;
            }

            NodeList = new List<PropNodeClass>();
            for (int s = 0; s < StringCount; s++)
            {
                for (int n = 0; n < NodesPerString; n++)
                {
                    // The node's local point is the centre of its buffer cell mapped into
                    // -0.5..0.5. In a 4x1 line buffer, cells 0 and 3 sit at x -0.375 and 0.375, y
                    // 0.
                    PropNodeClass node;
                    if (ShapeType == PropShapeType.Matrix)
                    {
                        node = new PropNodeClass(s, chanPerNode, s, n);
                    }
                    else
                    {
                        node = new PropNodeClass(s, chanPerNode, s * NodesPerString + n, 0);
                    }

                    //local coordinates -0.5..0.5, placed by rotation, scale and offset
                    node.AppendScreenCoord((float)((node.BufferX + 0.5) / BufferWi - 0.5),
                                           (float)((node.BufferY + 0.5) / BufferHt - 0.5));

                    //RGBFlat: all nodes of a string share the string's channels
                    int firstChan = (StringType == PropStringType.RGBFlat) ? s * chanPerNode : NodeList.Count * chanPerNode;
                    // Circuits follow on from StartCircuit. With StartCircuit 1 and RGB, the node
                    // at index 2 gets 7, 8 and 9; with RGBFlat, every node of string 1 gets 4, 5
                    // and 6.
                    for (int c = 0; c < chanPerNode; c++)
                    {
                        node.SetChannel(c, DeviceType, Network, Unit, StartCircuit + firstChan + c);
                    }

                    NodeList.Add(node);
                }
            }

            // Same inverted start as the node boxes but with no empty case: if StringCount or
            // NodesPerString is 0, the prop keeps left 1, right -1, bottom 1, top -1.
            propBoundaryLeft = 1;
            propBoundaryRight = -1;
            propBoundaryBottom = 1;
            propBoundaryTop = -1;

            foreach (PropNodeClass node in NodeList)
            {
                // Uses this prop's current offsets, rotation and scales, so the boundaries hold
                // only until those change and Init runs again.
                node.UpdateScreenCoordinates(this);

                propBoundaryLeft = Math.Min(propBoundaryLeft, node.nodeBoundaryLeft);
                propBoundaryRight = Math.Max(propBoundaryRight, node.nodeBoundaryRight);
                propBoundaryBottom = Math.Min(propBoundaryBottom, node.nodeBoundaryBottom);
                propBoundaryTop = Math.Max(propBoundaryTop, node.nodeBoundaryTop);
            }
        }
    }
}

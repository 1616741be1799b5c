using System;
using System.Collections.Generic;

using LORDotNetShared;
using System.Xml.Serialization;
using System.Linq;

namespace ZenteTro
{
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

        internal void UpdateBase(double x, double y)
        {
            baseX = x;
            baseY = y;
        }

        public void UpdateScreenCoordinates(PropClass prop)
        {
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

                ScreenX = (float)(prop.offsetX + prop.ScaleX * rotatedX);
                ScreenY = (float)(prop.offsetY + prop.ScaleY * rotatedY);
            }
        }
    }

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
            if (ScreenCoords.Count == 0)
            {
                nodeBoundaryLeft = -1;
                nodeBoundaryRight = 1;
                nodeBoundaryBottom = -1;
                nodeBoundaryTop = 1;
            }
            else
            {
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
        }

        public PropClass(string newid)
            : base(newid)
        {
        }

        public PropSequenceMethod SequenceMethod { get; set; }
        public int BufferHt { get { throw new NotImplementedException("issue 3"); } }
        public int BufferWi { get { throw new NotImplementedException("issue 3"); } }
        [XmlIgnore]
        public float propBoundaryLeft { get; private set; }
        [XmlIgnore]
        public float propBoundaryRight { get; private set; }
        [XmlIgnore]
        public float propBoundaryBottom { get; private set; }
        [XmlIgnore]
        public float propBoundaryTop { get; private set; }
        public int EffectBulbSize { get; set; }
        public bool IsFreeform { get; set; }
        public double offsetX { get; set; }
        public double offsetY { get; set; }
        public double Radians { get { throw new NotImplementedException("issue 3"); } }
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
        [XmlIgnore]
        public List<PropNodeClass> NodeList { get; private set; }
        public int TotalChannels() { throw new NotImplementedException("issue 3"); }
        public byte CorrectLedBrightness(byte intensity) { throw new NotImplementedException("issue 3"); }
        public PropStringType StringType { get; set; }
        public PropShapeType ShapeType { get; set; }
        public PropTraditionalType TraditionalType { get; set; }
        [XmlIgnore]
        public List<System.Drawing.Color> TraditionalColorList { get; private set; }
        public int offsetR { get { throw new NotImplementedException("issue 3"); } }
        public int offsetG { get { throw new NotImplementedException("issue 3"); } }
        public int offsetB { get { throw new NotImplementedException("issue 3"); } }
        public int PreviewBulbSize { get; set; }
        public void Init() { throw new NotImplementedException("issue 3"); }
    }
}

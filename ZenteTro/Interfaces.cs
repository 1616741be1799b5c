/*
 * Contracts shared by props, prop groups and playback, plus a channel address and the XML read and
 * write contract for collections saved inside a larger file.
 */
using System.Drawing;
using System.Xml;

namespace ZenteTro
{
    public struct ChannelStruct
    {
        public LORDeviceType devtype;
        public int netnum;
        public byte unitnum;
        public short circuit;
    }

    public interface IPropOrGroup
    {
        string id { get; }
        string Name { get; }
        PropSequenceMethod SequenceMethod { get; }
        int BufferHt { get; }
        int BufferWi { get; }
        float propBoundaryLeft { get; }
        float propBoundaryRight { get; }
        float propBoundaryBottom { get; }
        float propBoundaryTop { get; }
        int EffectBulbSize { get; set; }
    }

    public interface IPropPlayback
    {
        IPropOrGroup PropOrGroup { get; }
        Color GetMixedColor(MixChannel mixIdx, int x, int y);
        void DoTick(int actualtick);
    }

    /// <summary>
    /// MRUFileCollection.ReadXmlObject reads until its reader runs out, so implementations are
    /// handed a reader limited to the XmlTag element, as PreviewClass does with ReadSubtree.
    /// </summary>
    public interface ISharedObjectCollection
    {
        string XmlTag { get; }
        void ClearCollection();
        void InitCollection();
        void ReadXmlObject(XmlReader reader);
        void WriteXml(XmlWriter writer);
    }
}

using System;
using System.Xml;

namespace ZenteTro
{
    public class MRUFileCollection : ISharedObjectCollection
    {
        public int Count { get { throw new NotImplementedException("issue 3"); } }
        public string GetEntry(int i) { throw new NotImplementedException("issue 3"); }
        public void AddFile(string fullpath) { throw new NotImplementedException("issue 3"); }
        public string ShortenPathname(string pathname, int maxLength) { throw new NotImplementedException("issue 3"); }
        public string XmlTag { get { return "MRUFiles"; } }
        public void ClearCollection() { throw new NotImplementedException("issue 3"); }
        public void InitCollection() { throw new NotImplementedException("issue 3"); }
        public void ReadXmlObject(XmlReader reader) { throw new NotImplementedException("issue 3"); }
        public void WriteXml(XmlWriter writer) { throw new NotImplementedException("issue 3"); }
    }
}

using System;
using System.Collections.Generic;
using System.Xml;
using LORDotNetShared;

namespace ZenteTro
{
    public class SharedObjectCollection<T> : ISharedObjectCollection where T : SharedObjectBase, new()
    {
        public SharedObjectCollection(string xmlTag)
        {
            XmlTag = xmlTag;
        }

        public string XmlTag { get; private set; }
        public IEnumerable<T> ObjecList() { throw new NotImplementedException("issue 3"); }
        public T FindById(string id) { throw new NotImplementedException("issue 3"); }
        public T FindByName(string name) { throw new NotImplementedException("issue 3"); }
        public List<string> NameList() { throw new NotImplementedException("issue 3"); }
        public void WriteXmlObject(XmlWriter writer, T obj) { throw new NotImplementedException("issue 3"); }
        public T ReturnNewXmlObject(XmlReader reader) { throw new NotImplementedException("issue 3"); }
        public void ClearCollection() { throw new NotImplementedException("issue 3"); }
        public void InitCollection() { throw new NotImplementedException("issue 3"); }
        public void ReadXmlObject(XmlReader reader) { throw new NotImplementedException("issue 3"); }
        public void WriteXml(XmlWriter writer) { throw new NotImplementedException("issue 3"); }
    }
}

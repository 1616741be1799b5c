using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORDotNetShared;

namespace ZenteTro
{
    /// <summary>
    /// A list of shared objects (previews, palettes, props, groups) that saves itself as one XML element (XmlTag)
    /// holding one element per object.
    /// </summary>
    public class SharedObjectCollection<T> : ISharedObjectCollection where T : SharedObjectBase, new()
    {
        /// <summary>
        /// One collection holds objects of a single type T, and ReadXmlObject reads back only
        /// elements named after that type.
        /// </summary>
        private readonly List<T> m_list = new List<T>();

        public SharedObjectCollection(string xmlTag)
        {
            XmlTag = xmlTag;
        }

        public string XmlTag { get; private set; }

        public void Add(T obj)
        {
            m_list.Add(obj);
        }

        public void Remove(T obj)
        {
            m_list.Remove(obj);
        }

        /// <summary>
        /// Returns the live list, so adding or removing objects while enumerating it throws.
        /// </summary>
        public IEnumerable<T> ObjecList()
        {
            return m_list;
        }

        public T FindById(string id)
        {
            // Find returns the first match, so with duplicate ids the object added earliest wins;
            // null when none matches.
            return m_list.Find(obj => obj.id == id);
        }

        public T FindByName(string name)
        {
            return m_list.Find(obj => obj.Name == name);
        }

        public List<string> NameList()
        {
            return m_list.Select(obj => obj.Name).ToList();
        }

        #region XML

        public void WriteXmlObject(XmlWriter writer, T obj)
        {
            obj.WriteXml(writer);
        }

        /// <summary>Reads one object from the element the reader is on (give it a subtree reader) and adds it</summary>
        public T ReturnNewXmlObject(XmlReader reader)
        {
            T obj = new T();
            obj.ReadXml(reader);
            m_list.Add(obj);
            return obj;
        }

        public void ClearCollection()
        {
            m_list.Clear();
        }

        public void InitCollection()
        {
        }

        /// <summary>Reads the objects of the XmlTag element the reader is on (give it a subtree reader)</summary>
        public void ReadXmlObject(XmlReader reader)
        {
            reader.MoveToContent();
            // An empty element has no end tag, so reading on would leave the collection element.
            if (reader.IsEmptyElement)
            {
                return;
            }

            // Steps from the collection's start tag to its first child.
            reader.Read();
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.Name == typeof(T).Name)
                {
                    // Disposing the subtree reader leaves this reader on the object's end tag (or
                    // its empty element), so the Read below moves to the next sibling.
                    using (XmlReader objReader = reader.ReadSubtree())
                    {
                        ReturnNewXmlObject(objReader);
                    }
                    reader.Read();
                }
                else
                {
                    // Elements named after another type are passed over together with their
                    // content.
                    reader.Skip();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XmlTag);
            foreach (T obj in m_list)
            {
                WriteXmlObject(writer, obj);
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}

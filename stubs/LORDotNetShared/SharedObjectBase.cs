// Stand-in for the maker's shared library's SharedObjectBase: an object with an id and a Name that
// saves itself as one XML element named after its class. The id, the Name and every other public
// read/write property not marked [XmlIgnore] are attributes; WriteXmlCollections/ReadXmlCollections add the rest.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace LORDotNetShared
{
    public abstract class SharedObjectBase
    {
        protected SharedObjectBase()
            : this(null)
        {
        }

        protected SharedObjectBase(string id)
        {
            this.id = string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id;
            Name = string.Empty;
        }

        [XmlIgnore]
        public string id { get; private set; }

        [XmlIgnore]
        public string Name { get; set; }

        /// <summary>The Name: what list and combo boxes show</summary>
        public override string ToString()
        {
            return Name;
        }

        public virtual void WriteXmlCollections(XmlWriter writer)
        {
        }

        public virtual void ReadXmlCollections(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name);
            writer.WriteAttributeString("id", id);
            writer.WriteAttributeString("Name", Name);
            foreach (PropertyInfo pi in SavedProperties())
            {
                object value = pi.GetValue(this, null);
                if (value != null)
                {
                    writer.WriteAttributeString(pi.Name, TypeDescriptor.GetConverter(pi.PropertyType).ConvertToInvariantString(value));
                }
            }
            WriteXmlCollections(writer);
            writer.WriteEndElement();
        }

        /// <summary>Reads the element the reader is on; give it a subtree reader (XmlReader.ReadSubtree).</summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            string newId = reader.GetAttribute("id");
            if (!string.IsNullOrEmpty(newId))
            {
                id = newId;
            }
            Name = reader.GetAttribute("Name") ?? string.Empty;
            foreach (PropertyInfo pi in SavedProperties())
            {
                string text = reader.GetAttribute(pi.Name);
                if (text != null)
                {
                    pi.SetValue(this, TypeDescriptor.GetConverter(pi.PropertyType).ConvertFromInvariantString(text), null);
                }
            }
            if (!reader.IsEmptyElement)
            {
                reader.Read();
            }
            ReadXmlCollections(reader);
        }

        private PropertyInfo[] SavedProperties()
        {
            return Array.FindAll(GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance), pi =>
                pi.CanRead && pi.GetSetMethod() != null && pi.GetIndexParameters().Length == 0 &&
                !pi.IsDefined(typeof(XmlIgnoreAttribute), true));
        }
    }
}

/*
 * Stores named lists of prop ids, writes them as view elements with prop children, and reads that
 * same layout back. View names are unique keys: setting an existing name replaces its list, and
 * deleting an unknown name does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ZenteTro
{
    /// <summary>
    /// Named prop views of a preview: each view is the list of the prop ids shown in the sequence grid
    /// </summary>
    public class PropViewCollection
    {
        private readonly Dictionary<string, List<string>> m_views = new Dictionary<string, List<string>>();

        public string XmlTag { get { return "propViews"; } }

        public List<string> NameList()
        {
            return m_views.Keys.ToList();
        }

        public bool HasName(string viewName)
        {
            return m_views.ContainsKey(viewName);
        }

        public void SetView(string viewName, List<string> propIds)
        {
            // Stores a copy, so later changes to the caller's list do not alter the view.
            m_views[viewName] = new List<string>(propIds);
        }

        public void DeleteView(string viewName)
        {
            m_views.Remove(viewName);
        }

        public bool HasPropId(string viewName, string propId)
        {
            List<string> propIds;
            // False both for a view name that is not stored and for a prop that is not in the
            // view.
            return m_views.TryGetValue(viewName, out propIds) && propIds.Contains(propId);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XmlTag);
            foreach (var view in m_views)
            {
                writer.WriteStartElement("view");
                writer.WriteAttributeString("name", view.Key);
                foreach (string propId in view.Value)
                {
                    writer.WriteStartElement("prop");
                    writer.WriteAttributeString("id", propId);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>Reads the views of the XmlTag element the reader is on (give it a subtree reader)</summary>
        public void ReadXml(XmlReader reader)
        {
            // The list of the latest view element read; each following prop element is added to
            // it.
            List<string> propIds = null;
            while (reader.Read())
            {
                if (reader.IsStartElement("view"))
                {
                    propIds = new List<string>();
                    // A repeated view name replaces the earlier list. Views already held are kept,
                    // because reading does not clear the dictionary.
                    m_views[reader.GetAttribute("name")] = propIds;
                }
                else if (reader.IsStartElement("prop"))
                {
                    propIds.Add(reader.GetAttribute("id"));
                }
            }
        }
    }
}

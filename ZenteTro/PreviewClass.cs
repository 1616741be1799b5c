/*
 * Holds a preview's props, prop groups and named prop views, and writes them as three collection
 * elements that ReadXmlCollections reads back in any order. After loading or editing, Init builds
 * every prop, then links every group to this preview, then raises PropsChanged. GetParentGroups
 * answers which groups contain a given prop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORDotNetShared;

namespace ZenteTro
{
    /// <summary>
    /// A layout of props on a background: its props, its prop groups and its named prop views
    /// </summary>
    public class PreviewClass : SharedObjectBase
    {
        private readonly SharedObjectCollection<PropClass> m_props = new SharedObjectCollection<PropClass>("props");
        private readonly SharedObjectCollection<PropGroup> m_propGroups = new SharedObjectCollection<PropGroup>("propGroups");
        private readonly PropViewCollection m_propViews = new PropViewCollection();

        public PreviewClass()
            : base()
        {
            // A new preview starts with a square area until AspectRatio is read or set.
            AspectRatio = 1;
        }

        public event EventHandler PropsChanged;
        protected virtual void OnPropsChanged(EventArgs e)
        {
            // Copying the delegate first means that a handler removed on another thread between
            // the null check and the call cannot cause a null call.
            var tmp = PropsChanged;
            if (tmp != null)
            {
                tmp(this, e);
            }
        }

        public PropViewCollection propViews { get { return m_propViews; } }
        public SharedObjectCollection<PropClass> props { get { return m_props; } }
        public SharedObjectCollection<PropGroup> propGroups { get { return m_propGroups; } }

        /// <summary>Width / height of the preview area</summary>
        public double AspectRatio { get; set; }
        public string BackgroundFile { get; set; }

        public IEnumerable<PropGroup> GetParentGroups(PropClass prop)
        {
            // A prop can be in several groups. The query is lazy, so it checks the groups that
            // exist when it is enumerated.
            return m_propGroups.ObjecList().Where(group => group.Contains(prop));
        }

        /// <summary>
        /// Builds the nodes of every prop and joins the groups to their props; call it after loading or editing
        /// </summary>
        public void Init()
        {
            foreach (PropClass prop in m_props.ObjecList())
            {
                prop.Init();
            }
            // Groups are linked only after every prop has been built.
            foreach (PropGroup group in m_propGroups.ObjecList())
            {
                group.InitPropList(this);
            }
            OnPropsChanged(EventArgs.Empty);
        }

        public override void WriteXmlCollections(XmlWriter writer)
        {
            m_props.WriteXml(writer);
            m_propGroups.WriteXml(writer);
            m_propViews.WriteXml(writer);
        }

        public override void ReadXmlCollections(XmlReader reader)
        {
            // Loops over sibling start elements and stops at the parent's end tag; elements with
            // unknown tags are stepped over whole.
            while (reader.IsStartElement())
            {
                string tag = reader.Name;
                // ReadSubtree confines each collection to its own element. Disposing it leaves the
                // outer reader at the end of that element, and the Read below moves on to the next
                // sibling.
                using (XmlReader collReader = reader.ReadSubtree())
                {
                    if (tag == m_props.XmlTag)
                    {
                        m_props.ReadXmlObject(collReader);
                    }
                    else if (tag == m_propGroups.XmlTag)
                    {
                        m_propGroups.ReadXmlObject(collReader);
                    }
                    else if (tag == m_propViews.XmlTag)
                    {
                        m_propViews.ReadXml(collReader);
                    }
                }
                reader.Read();
            }
        }
    }
}

/*
 * Treats a set of props as one buffer for effects. Membership is saved as prop ids:
 * ReadXmlCollections collects the ids, InitPropList resolves them against a preview's props, and
 * UpdateProps replaces the members directly and raises Updated. BufferWi and BufferHt either pack
 * member buffers side by side or stacked, or size the buffer from the union of the members'
 * preview boundaries. UpdateBoundaries builds that union from each prop's own boundaries, so
 * members need their Init first.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;

using LORDotNetShared;
using System.Xml.Serialization;

namespace ZenteTro
{
    public class PropGroup : SharedObjectBase, IPropOrGroup
    {
        /// <summary>
        /// m_PropList holds the resolved members; m_PropIds holds their ids and is filled from XML
        /// before any props exist.
        /// </summary>
        protected readonly List<PropClass> m_PropList = new List<PropClass>();
        protected readonly List<string> m_PropIds = new List<string>();

        public PropGroup()
            : base()
        {
            EffectBulbSize = 1;
            PreviewResFactor = 1;
        }

        public PropGroup(string newid)
            : base(newid)
        {
            EffectBulbSize = 1;
            PreviewResFactor = 1;
        }

        public PropGroupArrangement Arrangement { get; set; }
        public int EffectBulbSize { get; set; }
        public int PreviewResFactor { get; set; }
        /// <summary>
        /// Buffer cells per preview unit: factor 1 gives 25.
        /// </summary>
        public int PreviewResMultiplier { get { return this.PreviewResFactor * 25; } }

        public event EventHandler Updated;
        protected virtual void OnGroupUpdate(EventArgs e)
        {
            // The handler is copied first so that a subscriber leaving between the null check and
            // the call can't cause a null reference.
            var tmp = Updated;
            if (tmp != null)
            {
                tmp(this, e);
            }
        }

        public PropSequenceMethod SequenceMethod
        {
            get { return PropSequenceMethod.PixelEditor; }
        }

        public int BufferHt
        {
            get
            {
                int newBufferHt = 0;
                // Horizontal puts member buffers side by side, Vertical stacks them; any other
                // Arrangement yields 0. Members of 150x1 and 3x50 give 153 wide and 50 high side
                // by side, or 150 wide and 51 high stacked.
                switch (this.Arrangement)
                {
                    case PropGroupArrangement.Horizontal:
                        foreach (PropClass prop in m_PropList)
                        {
                            newBufferHt = Math.Max(newBufferHt, prop.BufferHt);
                        }
                        break;
                    case PropGroupArrangement.Vertical:
                        foreach (PropClass prop in m_PropList)
                        {
                            newBufferHt += prop.BufferHt;
                        }
                        break;
                    case PropGroupArrangement.Preview:
                        // The span of the boundaries times the multiplier, truncated, plus one. An
                        // empty group (-1..1) at factor 1 gives 2 * 25 + 1 = 51.
                        newBufferHt = ((int)(this.propBoundaryHeight * this.PreviewResMultiplier)) + 1;
                        break;
                }
                return newBufferHt;
            }
        }

        public int BufferWi
        {
            get
            {
                int newBufferWi = 0;
                switch (this.Arrangement)
                {
                    case PropGroupArrangement.Horizontal:
                        foreach (PropClass prop in m_PropList)
                        {
                            newBufferWi += prop.BufferWi;
                        }
                        break;
                    case PropGroupArrangement.Vertical:
                        foreach (PropClass prop in m_PropList)
                        {
                            newBufferWi = Math.Max(newBufferWi, prop.BufferWi);
                        }
                        break;
                    case PropGroupArrangement.Preview:
                        newBufferWi = ((int)(this.propBoundaryWidth * this.PreviewResMultiplier)) + 1;
                        break;
                }
                return newBufferWi;
            }
        }

        [XmlIgnore]
        public float propBoundaryLeft { get; private set; }

        [XmlIgnore]
        public float propBoundaryRight { get; private set; }

        [XmlIgnore]
        public float propBoundaryBottom { get; private set; }

        [XmlIgnore]
        public float propBoundaryTop { get; private set; }

        public float propBoundaryWidth { get { return propBoundaryRight - propBoundaryLeft; } }
        public float propBoundaryHeight { get { return propBoundaryTop - propBoundaryBottom; } }



        public void UpdateBoundaries()
        {
            // An empty group claims the whole -1..1 preview. Otherwise the box is the union of the
            // members' boxes with the same inverted start PropClass uses, so the members must have
            // run Init.
            if (this.m_PropList.Count == 0)
            {
                propBoundaryLeft = -1;
                propBoundaryRight = 1;
                propBoundaryBottom = -1;
                propBoundaryTop = 1;
            }
            else
            {
                propBoundaryLeft = 1;
                propBoundaryRight = -1;
                propBoundaryBottom = 1;
                propBoundaryTop = -1;

                foreach (PropClass prop in m_PropList)
                {
                    propBoundaryLeft = Math.Min(propBoundaryLeft, prop.propBoundaryLeft);
                    propBoundaryRight = Math.Max(propBoundaryRight, prop.propBoundaryRight);
                    propBoundaryBottom = Math.Min(propBoundaryBottom, prop.propBoundaryBottom);
                    propBoundaryTop = Math.Max(propBoundaryTop, prop.propBoundaryTop);
                }
            }
        }

        public PropStringType StringType
        {
            get
            {
                return PropStringType.RGB;
            }
        }

        #region IPropOrGroup

        public List<PropClass> GetPropList()
        {
            // Returns the internal list itself, so changes the caller makes to it change the
            // group.
            return m_PropList;
        }

        public List<string> GetPropIdList()
        {
            return m_PropList.Select(prop => prop.id).ToList();
        }

        public void UpdateProps(IEnumerable<PropClass> propList)
        {
            // Ids are rebuilt from the new members. Updated is raised last, so handlers see the
            // new boundaries.
            m_PropList.Clear();
            m_PropList.AddRange(propList);
            m_PropIds.Clear();
            m_PropIds.AddRange(GetPropIdList());

            LastInitTime = DateTime.UtcNow;
            UpdateBoundaries();
            OnGroupUpdate(EventArgs.Empty);
        }

        public bool Contains(IPropOrGroup iprop)
        {
            // Only a PropClass can be a member; passing a group gives false.
            PropClass prop = iprop as PropClass;
            return (prop != null) && m_PropList.Contains(prop);
        }

        public int ChannelOffset(PropClass prop)
        {
            int channel_offset = 0;
            int idx = 0;

            // Sums the channels of the members listed before prop: with members of 150 and 30
            // channels, the third member starts at 180. A prop not in the group gets the total of
            // all members.
            while (idx < m_PropList.Count && m_PropList[idx] != prop)
            {
                channel_offset += m_PropList[idx].TotalChannels();
                idx++;
            }

            return channel_offset;
        }

        public int PropCount { get { return m_PropList.Count; } }

        [XmlIgnore]
        public DateTime LastInitTime { get; private set; }

        public string ChannelString(int index)
        {
            return string.Empty;
        }

        public int TotalChannels()
        {
            int totalChannels = 0;
            foreach (PropClass prop in m_PropList)
            {
                totalChannels += prop.TotalChannels();
            }
            return totalChannels;
        }

        public override void WriteXmlCollections(XmlWriter writer)
        {
            // Only ids are written, as one empty prop element per resolved member.
            foreach (PropClass prop in m_PropList)
            {
                writer.WriteStartElement("prop");
                writer.WriteAttributeString("id", prop.id);
                writer.WriteEndElement();
            }
        }

        public override void ReadXmlCollections(XmlReader reader)
        {
            // Ids are appended to m_PropIds without clearing it; elements with any other name are
            // not recorded.
            while (reader.IsStartElement())
            {
                switch (reader.Name)
                {
                    case "prop":
                        m_PropIds.Add(reader.GetAttribute("id"));
                        break;
                }
                reader.Read();
            }
        }

        public void InitPropList(PreviewClass preview)
        {
            // Ids with no match in preview.props are left out of m_PropList. WriteXmlCollections
            // writes from m_PropList, so those ids are not saved back. Unlike UpdateProps, this
            // raises no Updated event.
            LastInitTime = DateTime.UtcNow;

            m_PropList.Clear();
            PropClass tprop;
            foreach (string id in m_PropIds)
            {
                tprop = preview.props.FindById(id);
                if (tprop != null)
                {
                    m_PropList.Add(tprop);
                }
            }

            UpdateBoundaries();
        }

        #endregion

        #region IPropOrGroup Members

        /// <summary>
        /// The explicit interface members forward to the base class id and Name.
        /// </summary>
        string IPropOrGroup.id
        {
            get { return this.id; }
        }

        string IPropOrGroup.Name
        {
            get { return this.Name; }
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Xml;
using LORDotNetShared;

namespace ZenteTro
{
    public class PreviewClass : SharedObjectBase
    {
        public PreviewClass()
            : base()
        {
        }

        public PreviewClass(string newid)
            : base(newid)
        {
        }

        public event EventHandler PropsChanged;
        public PropViewCollection propViews { get { throw new NotImplementedException("issue 3"); } }
        public SharedObjectCollection<PropClass> props { get { throw new NotImplementedException("issue 3"); } }
        public SharedObjectCollection<PropGroup> propGroups { get { throw new NotImplementedException("issue 3"); } }
        public IEnumerable<PropGroup> GetParentGroups(PropClass prop) { throw new NotImplementedException("issue 3"); }
        public void Init() { throw new NotImplementedException("issue 3"); }
        public double AspectRatio { get { throw new NotImplementedException("issue 3"); } }
        public string BackgroundFile { get; set; }
    }
}

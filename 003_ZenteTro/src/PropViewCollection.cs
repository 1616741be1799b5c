using System;
using System.Collections.Generic;

namespace ZenteTro
{
    public class PropViewCollection
    {
        public bool HasName(string viewName) { throw new NotImplementedException("issue 3"); }
        public void SetView(string viewName, List<string> propIds) { throw new NotImplementedException("issue 3"); }
        public void DeleteView(string viewName) { throw new NotImplementedException("issue 3"); }
        public bool HasPropId(string viewName, string propId) { throw new NotImplementedException("issue 3"); }
    }
}

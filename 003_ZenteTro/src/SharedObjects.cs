using System;
using FenbeVio;

namespace ZenteTro
{
    public static class SharedObjects
    {
        public static SharedObjectCollection<PreviewClass> previews { get { throw new NotImplementedException("issue 3"); } }
        public static SharedObjectCollection<PaletteClass> palettes { get { throw new NotImplementedException("issue 3"); } }
        public static string SharedXmlFileName { get; set; }
        public static bool SaveSettings { get; set; }
        public static void AddCollection(ISharedObjectCollection collection) { throw new NotImplementedException("issue 3"); }
        public static bool Load() { throw new NotImplementedException("issue 3"); }
        public static void Save() { throw new NotImplementedException("issue 3"); }
        public static string Reset() { throw new NotImplementedException("issue 3"); }
    }
}

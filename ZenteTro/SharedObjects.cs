using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using FenbeVio;

namespace ZenteTro
{
    /// <summary>
    /// The settings file: previews, palettes and every other registered collection, each in its own element
    /// </summary>
    public static class SharedObjects
    {
        private const string RootTag = "PixelEditorSettings";

        private static readonly List<ISharedObjectCollection> m_collections = new List<ISharedObjectCollection>();
        /// <summary>
        /// Load and Save reach these two only once they are registered with AddCollection.
        /// </summary>
        private static readonly SharedObjectCollection<PreviewClass> m_previews = new SharedObjectCollection<PreviewClass>("Previews");
        private static readonly SharedObjectCollection<PaletteClass> m_palettes = new SharedObjectCollection<PaletteClass>("Palettes");

        public static SharedObjectCollection<PreviewClass> previews { get { return m_previews; } }
        public static SharedObjectCollection<PaletteClass> palettes { get { return m_palettes; } }
        public static string SharedXmlFileName { get; set; }

        /// <summary>false: Save writes nothing (the settings file could not be read)</summary>
        public static bool SaveSettings { get; set; } = true;

        /// <summary>Registers a collection for the settings file; it takes the place of one registered under the same XmlTag</summary>
        public static void AddCollection(ISharedObjectCollection collection)
        {
            // Keeps one collection per XmlTag, so Load and Save never handle a section twice.
            m_collections.RemoveAll(c => c.XmlTag == collection.XmlTag);
            m_collections.Add(collection);
        }

        /// <summary>
        /// Reads the settings file into the registered collections. Returns false if there is no settings file yet;
        /// throws if the file cannot be read.
        /// </summary>
        public static bool Load()
        {
            // Exists is false for a missing file or an unset name; the collections then keep what
            // they hold and are still initialised below.
            bool fileExists = File.Exists(SharedXmlFileName);
            if (fileExists)
            {
                using (XmlReader reader = XmlReader.Create(SharedXmlFileName))
                {
                    reader.MoveToContent();
                    if (!reader.IsEmptyElement)
                    {
                        reader.Read();
                        while (reader.MoveToContent() == XmlNodeType.Element)
                        {
                            // Sections with no registered collection are skipped, and Save does
                            // not write them back.
                            ISharedObjectCollection collection = m_collections.Find(c => c.XmlTag == reader.Name);
                            if (collection != null)
                            {
                                using (XmlReader collReader = reader.ReadSubtree())
                                {
                                    collection.ReadXmlObject(collReader);
                                }
                                // Moves past the end tag the subtree reader left this reader on.
                                reader.Read();
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }
                    }
                }

                // Runs only after every section is read, and only when there was a file.
                foreach (PreviewClass preview in m_previews.ObjecList())
                {
                    preview.Init();
                }
            }

            foreach (ISharedObjectCollection collection in m_collections)
            {
                collection.InitCollection();
            }
            return fileExists;
        }

        public static void Save()
        {
            if (!SaveSettings)
            {
                return;
            }

            XmlWriterSettings XWSettings = new XmlWriterSettings();
            XWSettings.Indent = true;
            // Overwrites the file; sections are written in registration order.
            using (XmlWriter writer = XmlWriter.Create(SharedXmlFileName, XWSettings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement(RootTag);
                foreach (ISharedObjectCollection collection in m_collections)
                {
                    collection.WriteXml(writer);
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Moves the settings file to a backup copy, empties the collections and writes a new settings file.
        /// Returns the name of the backup copy.
        /// </summary>
        public static string Reset()
        {
            string path = Path.GetDirectoryName(SharedXmlFileName);
            string filename = Path.GetFileNameWithoutExtension(SharedXmlFileName);
            string extname = Path.GetExtension(SharedXmlFileName);
            // The backup name is the settings name plus "-yyyyMMdd-HHmmss" before the extension; a
            // second reset within the same second names an existing file, and File.Move throws.
            string backupFilename = Path.Combine(path, filename) + DateTime.Now.ToString("-yyyyMMdd-HHmmss") + extname;
            // Throws if there is no settings file; the collections are then left unchanged.
            File.Move(SharedXmlFileName, backupFilename);

            foreach (ISharedObjectCollection collection in m_collections)
            {
                collection.ClearCollection();
            }
            // Saving is switched back on so the new, empty file is written even after a failed
            // load.
            SaveSettings = true;
            Save();
            return backupFilename;
        }
    }
}

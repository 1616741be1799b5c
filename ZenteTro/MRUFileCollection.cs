/*
 * Keeps up to eight file paths, newest first, and saves them to and reads them from XML through
 * ISharedObjectCollection. AddFile moves a path that is already in the list to the front, matching
 * it without regard to case, and drops the oldest entries beyond eight. ShortenPathname makes a
 * shorter form of a path for display by putting "..." in place of leading folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ZenteTro
{
    /// <summary>
    /// Most recently used sequence files, newest first, saved in the settings file
    /// </summary>
    public class MRUFileCollection : ISharedObjectCollection
    {
        private const int MaxEntries = 8;
        private const string XmlEntryTag = "file";

        private readonly List<string> m_files = new List<string>();

        public int Count { get { return m_files.Count; } }

        public string GetEntry(int i)
        {
            return m_files[i];
        }

        public void AddFile(string fullpath)
        {
            // Removing before inserting keeps each path only once; with [B, A], adding "a" gives
            // [a, B] because "A" matches regardless of case.
            m_files.RemoveAll(f => f.Equals(fullpath, StringComparison.CurrentCultureIgnoreCase));
            m_files.Insert(0, fullpath);
            if (m_files.Count > MaxEntries)
            {
                // Only the newest MaxEntries paths are kept; a ninth path removes the oldest one.
                m_files.RemoveRange(MaxEntries, m_files.Count - MaxEntries);
            }
        }

        /// <summary>
        /// Shortens a path to at most maxLength characters by replacing folders after the root with "..."
        /// </summary>
        public string ShortenPathname(string pathname, int maxLength)
        {
            if (pathname.Length <= maxLength)
            {
                return pathname;
            }

            string root = Path.GetPathRoot(pathname);
            // The parts after the root; the loop starts at 1, so at least the first folder is
            // always dropped.
            string[] parts = pathname.Substring(root.Length).Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            //drop folders from the start until it fits; always keep the file name
            for (int first = 1; first < parts.Length; first++)
            {
                // For "C:\a\b\c\file.txt" with maxLength 15: first=1 gives "C:\...\b\c\file.txt"
                // (19 chars), first=2 "C:\...\c\file.txt" (17), first=3 "C:\...\file.txt" (15),
                // which is returned.
                string shortPath = root + "..." + Path.DirectorySeparatorChar + string.Join(Path.DirectorySeparatorChar.ToString(), parts, first, parts.Length - first);
                // At the last part the result is returned even if it is still too long, so the
                // file name is never cut.
                if (shortPath.Length <= maxLength || first == parts.Length - 1)
                {
                    return shortPath;
                }
            }
            // Reached only when the path splits into at most one part, such as a long bare file
            // name.
            return pathname;
        }

        #region ISharedObjectCollection

        public string XmlTag { get { return "MRUFiles"; } }

        public void ClearCollection()
        {
            m_files.Clear();
        }

        public void InitCollection()
        {
        }

        /// <summary>
        /// Reads until the reader ends and appends to the entries already held, so the reader must
        /// be limited to this element.
        /// </summary>
        public void ReadXmlObject(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.IsStartElement(XmlEntryTag))
                {
                    m_files.Add(reader.GetAttribute("path"));
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XmlTag);
            foreach (string file in m_files)
            {
                writer.WriteStartElement(XmlEntryTag);
                writer.WriteAttributeString("path", file);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}

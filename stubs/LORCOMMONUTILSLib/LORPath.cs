// Stand-in for the maker's common-utilities COM component (folder paths). The folders come from the
// environment variable PIXELEDITOR_DATA (the data folder), else from the folder "RALLEREX" in the user's home.
using System;
using System.IO;

namespace LORCOMMONUTILSLib
{
    public enum enumLORPathID
    {
        LOR_PATH_ID_USER_DATA,
        LOR_PATH_ID_SEQUENCES,
        LOR_PATH_ID_MEDIA
    }

    public class LORPath
    {
        private const string DataFolderVariable = "PIXELEDITOR_DATA";

        public string this[enumLORPathID id]
        {
            get
            {
                string root = Environment.GetEnvironmentVariable(DataFolderVariable);
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "RALLEREX");
                }
                switch (id)
                {
                    case enumLORPathID.LOR_PATH_ID_SEQUENCES:
                        return Path.Combine(root, "Sequences");
                    case enumLORPathID.LOR_PATH_ID_MEDIA:
                        return Path.Combine(root, "Audio");
                    default:
                        return root;
                }
            }
        }
    }
}

// Stand-in for the maker's shared library's registry-key helper: names the Pixel Editor's keys under
// HKEY_CURRENT_USER. Mono keeps HKEY_CURRENT_USER as files in the home folder (~/.mono/registry); when the
// first key is named before any key is open, the stand-in moves that store into the data folder
// (PixelEditor/registry there), so that the window positions and the playback location stay with the
// rest of the settings.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using LORCOMMONUTILSLib;
using Microsoft.Win32;

namespace LORDotNetShared
{
    public class LorsaRex
    {
        static LorsaRex()
        {
            // Mono's Microsoft.Win32.KeyHandler: user_store is the folder; it may change while no key is open yet
            Type monoKeyHandler = typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");
            if (monoKeyHandler != null)
            {
                const BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
                Hashtable openKeys = (Hashtable)monoKeyHandler.GetField("key_to_handler", flags).GetValue(null);
                if (openKeys.Count == 0)
                {
                    string dataFolder = new RALLEREXPath()[enumRALLEREXPathID.RALLEREX_PATH_ID_USER_DATA];
                    monoKeyHandler.GetField("user_store", flags).SetValue(null, Path.Combine(dataFolder, "PixelEditor", "registry"));
                }
            }
        }

        protected static string PEKeyName(string subKey)
        {
            return @"Software\ZenriVel\PixelEditor\" + subKey;
        }
    }
}

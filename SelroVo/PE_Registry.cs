/*
 * Reads and writes per-user settings under HKEY_CURRENT_USER. It hands out the window-location
 * registry key for reading or writing, and it stores the playback location as the enum's name
 * string. Reading falls back to MainWindow when the key or value is missing or cannot be parsed.
 */
using LORDotNetShared;
using Microsoft.Win32;
using System;

namespace SelroVo
{
    class PE_Registry : LORRegistry
    {
        private static String SettingsKey { get { return PEKeyName("Settings"); } }
        private static String WindowLocationKey { get { return PEKeyName("Windows"); } }

        /// <summary>
        /// CreateSubKey opens the key with write access and creates it if it is absent, so this
        /// never depends on a prior write. The caller owns the returned key and should dispose it.
        /// </summary>
        internal static RegistryKey WindowLocationKeyForWriting
        {
            get
            {
                return Registry.CurrentUser.CreateSubKey(WindowLocationKey);
            }
        }

        /// <summary>
        /// OpenSubKey opens the key read-only and returns null when it does not exist yet, so
        /// callers must null-check the result before use.
        /// </summary>
        internal static RegistryKey WindowLocationKeyForReading
        {
            get
            {
                return Registry.CurrentUser.OpenSubKey(WindowLocationKey);
            }
        }

        internal static PlaybackLocationEnum PlaybackLocation
        {
            get
            {
                using (RegistryKey SettingsKey = Registry.CurrentUser.OpenSubKey(PE_Registry.SettingsKey))
                {
                    if (SettingsKey != null)
                    {
                        // GetValue returns null when the value was never written, and the
                        // IsNullOrEmpty test below turns that into the MainWindow default.
                        String LocStr = (String)SettingsKey.GetValue("PlaybackLocation");
                        PlaybackLocationEnum Location;

                        // The text must match what the setter wrote, which is the enum's ToString
                        // name, so the getter and setter round-trip through the same string form.
                        if (!String.IsNullOrEmpty(LocStr) && Enum.TryParse<PlaybackLocationEnum>(LocStr, out Location))
                            return Location;
                    }

                    return PlaybackLocationEnum.MainWindow;
                }
            }

            set
            {
                // CreateSubKey is used instead of OpenSubKey so the first save works on a machine
                // where the Settings key does not exist yet.
                using (RegistryKey SettingsKey = Registry.CurrentUser.CreateSubKey(PE_Registry.SettingsKey))
                {
                    SettingsKey.SetValue("PlaybackLocation", value.ToString());
                }
            }
        }
    }
}

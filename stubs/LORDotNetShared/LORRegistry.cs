// Stand-in for the maker's shared library's registry-key helper: names the Pixel Editor's keys under
// HKEY_CURRENT_USER.
namespace LORDotNetShared
{
    public class LORRegistry
    {
        protected static string PEKeyName(string subKey)
        {
            return @"Software\ZenriVel\PixelEditor\" + subKey;
        }
    }
}

/*
 * Maps a registry root name to the numeric predefined hive handle that the Windows registry API
 * uses, which are the same values the RegHive enum lists.
 */
namespace Ralvorix.Remote.Core
{
    class Regconvertor
    {
        public enum RegHive : uint
        {
            HKEY_CLASSES_ROOT = 0x80000000,
            HKEY_CURRENT_USER = 0x80000001,
            HKEY_LOCAL_MACHINE = 0x80000002,
            HKEY_USERS = 0x80000003,
            HKEY_CURRENT_CONFIG = 0x80000005
        }

        public static uint ConvertRoot(string rootvalue)
        {
            switch (rootvalue)
            {
                case "HKEY_LOCAL_MACHINE":
                    return 0x80000002;
                case "HKEY_CLASSES_ROOT":
                    return 0x80000000;
                case "HKEY_CURRENT_USER":
                    return 0x80000001;
                case "HKEY_USERS":
                    return 0x80000003;
                case "HKEY_CURRENT_CONFIG":
                    return 0x80000005;
                default:
                    // Matching is exact and case-sensitive, so an abbreviation such as HKLM, other
                    // casing or null returns 0.
                    return 0;
            }

        }
    }
}

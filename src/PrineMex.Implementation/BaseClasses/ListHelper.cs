using System.Collections.Generic;

namespace PrineMex.BaseClasses
{
    /// <summary>
    /// Checks on lists that may be null.
    /// </summary>
    public static class ListHelper
    {
        public static bool HasItems<T>(List<T> list)
        {
            return list != null && list.Count > 0;
        }

        public static bool ListContainsData<T>(List<T> list)
        {
            return HasItems(list);
        }
    }
}

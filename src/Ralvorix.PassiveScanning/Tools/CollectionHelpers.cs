using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.PassiveScanning.Tools
{
    public static class CollectionHelpers
    {
        /// <summary>
        /// True when the collection holds at least one item.
        /// </summary>
        public static bool HasItems<T>(IEnumerable<T> source)
        {
            return source.Any();
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Utilities.ELinq
{
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>
        /// Splits the list into consecutive parts of at most size items, in order; an empty list
        /// gives no part. For example 1200 items in parts of 500 give 500, 500 and 200.
        /// </summary>
        public static IEnumerable<List<T>> Slice<T>(this IList<T> source, int size)
        {
            for (int start = 0; start < source.Count; start += size)
            {
                yield return source.Skip(start).Take(size).ToList();
            }
        }
    }
}

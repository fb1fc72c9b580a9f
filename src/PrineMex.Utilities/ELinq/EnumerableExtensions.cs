using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Utilities.ELinq
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items with the first of each key, in order; items whose key repeats are left out.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, System.Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            foreach (var item in source)
            {
                if (seen.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>
        /// Splits the list into consecutive parts of at most size items, in order; an empty list
        /// gives no part. For example 1200 items in parts of 500 give 500, 500 and 200.
        /// </summary>
        public static IEnumerable<List<T>> Slice<T>(this IList<T> source, long size)
        {
            for (int start = 0; start < source.Count; start += (int)size)
            {
                yield return source.Skip(start).Take((int)size).ToList();
            }
        }
    }
}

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

        /// <summary>
        /// Slice for a sequence that is read lazily: each part is taken only when the caller asks
        /// for it.
        /// </summary>
        public static IEnumerable<List<T>> Slice<T>(this IEnumerable<T> source, long size)
        {
            return source.SliceAsEnumerable((int)size);
        }

        /// <summary>
        /// Consecutive parts of at most size items of a lazily read sequence, in order.
        /// </summary>
        public static IEnumerable<List<T>> SliceAsEnumerable<T>(this IEnumerable<T> source, int size)
        {
            var part = new List<T>(size);
            foreach (T item in source)
            {
                part.Add(item);
                if (part.Count >= size)
                {
                    yield return part;
                    part = new List<T>(size);
                }
            }

            if (part.Count > 0)
            {
                yield return part;
            }
        }

        public static void ForEach<T>(this IEnumerable<T> source, System.Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Adds the entries of other; an existing key is overwritten only when overwrite is set.
        /// </summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> target, IDictionary<TKey, TValue> other, bool overwrite)
        {
            foreach (KeyValuePair<TKey, TValue> entry in other)
            {
                if (overwrite || !target.ContainsKey(entry.Key))
                {
                    target[entry.Key] = entry.Value;
                }
            }
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Utilities
{
    /// <summary>
    /// Null-safe checks on collections.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// True when the collection is there and holds an item.
        /// </summary>
        public static bool SafeNativeAny<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        /// <summary>
        /// True when the collection is there and holds at least one item (N > 0).
        /// </summary>
        public static bool MatchesN<T>(this IEnumerable<T> source)
        {
            return source.SafeNativeAny();
        }

        /// <summary>
        /// True when the list holds a text that is not blank.
        /// </summary>
        public static bool IsNotNullOrEmptyOrWhitespace(this IEnumerable<string> source)
        {
            return source != null && source.Any(s => !string.IsNullOrWhiteSpace(s));
        }

        /// <summary>
        /// Runs the action on each item of a collection (a snapshot, so the action may change the collection).
        /// </summary>
        public static void ForEach<T>(this ICollection<T> source, System.Action<T> action)
        {
            foreach (var item in source.ToList())
                action(item);
        }

        /// <summary>
        /// Removes every item that matches and returns how many went.
        /// </summary>
        public static int RemoveAll<T>(this ICollection<T> source, System.Func<T, bool> match)
        {
            var remove = source.Where(match).ToList();
            foreach (var item in remove)
                source.Remove(item);
            return remove.Count;
        }

        public static void AddRange<T>(this ICollection<T> source, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                source.Add(item);
        }

        /// <summary>
        /// True when the sequence is there and holds an item.
        /// </summary>
        public static bool AnyAndNotNull<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        /// <summary>
        /// True when the sequence is missing or empty.
        /// </summary>
        public static bool IsNotAny<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }
    }
}

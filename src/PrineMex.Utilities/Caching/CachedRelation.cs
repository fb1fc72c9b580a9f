using System.Collections.Generic;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// One key and the values related to it.
    /// </summary>
    public class CachedRelation<TKey, TValue> : ICachedData<TKey>
    {
        public CachedRelation(TKey id)
        {
            ID = id;
        }

        public TKey ID { get; }

        public List<TValue> Relations { get; } = new List<TValue>();

        public override string ToString()
        {
            return ID + ": " + string.Join(", ", Relations);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// A cache of relations read from a two-column result: the first column holds the related value, the second the
    /// key it belongs to. Rows with a null in either column are skipped.
    /// </summary>
    public abstract class RelationsCache<TKey, TValue> : AbstractDataCache<TKey, CachedRelation<TKey, TValue>>
    {
        private readonly IEqualityComparer<TKey> _comparer;

        protected RelationsCache()
            : this(EqualityComparer<TKey>.Default)
        {
        }

        protected RelationsCache(IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
            _comparer = comparer;
        }

        protected override IEnumerable<CachedRelation<TKey, TValue>> CreateItems(DataTable table)
        {
            var relations = new Dictionary<TKey, CachedRelation<TKey, TValue>>(_comparer);
            var items = new List<CachedRelation<TKey, TValue>>();
            foreach (DataRow row in table.Rows)
            {
                if (row[0] == DBNull.Value || row[1] == DBNull.Value)
                    continue;
                var key = (TKey)Convert.ChangeType(row[1], typeof(TKey));
                var value = (TValue)Convert.ChangeType(row[0], typeof(TValue));
                if (!relations.TryGetValue(key, out var relation))
                {
                    relation = new CachedRelation<TKey, TValue>(key);
                    relations.Add(key, relation);
                    items.Add(relation);
                }
                relation.Relations.Add(value);
            }
            return items;
        }
    }
}

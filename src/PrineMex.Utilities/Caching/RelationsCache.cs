using System;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// A cache of relations read from a result whose second column holds the key: of two columns the first holds the
    /// related value, of more (an id, the key, the related value, ...) the third. Rows with a null in either are skipped.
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
            int valueColumn = table.Columns.Count > 2 ? 2 : 0;
            foreach (DataRow row in table.Rows)
            {
                if (row[valueColumn] == DBNull.Value || row[1] == DBNull.Value)
                    continue;
                var key = (TKey)Convert.ChangeType(row[1], typeof(TKey));
                var value = (TValue)Convert.ChangeType(row[valueColumn], typeof(TValue));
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

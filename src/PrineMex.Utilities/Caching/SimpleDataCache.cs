using System.Collections.Generic;
using System.Data;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// A cache with one object per table row; rows that IsValid turns down are left out.
    /// </summary>
    public abstract class SimpleDataCache<TKey, T> : AbstractDataCache<TKey, T> where T : ICachedData<TKey>
    {
        protected SimpleDataCache()
        {
        }

        protected SimpleDataCache(IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
        }

        protected abstract T CreateData(DataRow data);

        protected virtual bool IsValid(T data)
        {
            return true;
        }

        protected override IEnumerable<T> CreateItems(DataTable table)
        {
            var items = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                var item = CreateData(row);
                if (item != null && IsValid(item))
                    items.Add(item);
            }
            return items;
        }
    }
}

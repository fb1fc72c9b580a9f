using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.Utilities.Caching
{
    /// <summary>
    /// A local copy of a table's rows, keyed by their id. Update reloads the copy when the table's last-update mark
    /// has changed since the previous load; readers get the copy loaded last.
    /// </summary>
    public abstract class AbstractDataCache<TKey, T> where T : ICachedData<TKey>
    {
        private readonly object _lock = new object();
        private readonly IEqualityComparer<TKey> _comparer;
        private Dictionary<TKey, T> _data;
        private List<T> _items = new List<T>();
        private bool _loaded;
        private DateTime? _lastUpdate;

        protected AbstractDataCache()
            : this(EqualityComparer<TKey>.Default)
        {
        }

        protected AbstractDataCache(IEqualityComparer<TKey> comparer)
        {
            _comparer = comparer;
            _data = new Dictionary<TKey, T>(comparer);
        }

        protected abstract DataTable LoadData(IDbConnection conn);

        protected abstract IEnumerable<T> CreateItems(DataTable table);

        /// <summary>Reloads whatever the last-update mark says.</summary>
        public void Update(IDbConnection conn)
        {
            Reload(conn);
        }

        /// <summary>
        /// Reloads when nothing is loaded yet, when lastUpdate is null, or when it differs from the mark of the
        /// previous load. Returns whether it reloaded.
        /// </summary>
        public bool Update(IDbConnection conn, DateTime? lastUpdate)
        {
            lock (_lock)
            {
                if (_loaded && lastUpdate.HasValue && _lastUpdate == lastUpdate)
                    return false;
            }
            Reload(conn);
            lock (_lock)
                _lastUpdate = lastUpdate;
            return true;
        }

        public IEnumerable<T> GetData()
        {
            lock (_lock)
                return _items.ToList();
        }

        /// <summary>The row with that id, or the default (null) when there is none.</summary>
        public T GetData(TKey id)
        {
            if (id == null)
                return default(T);
            lock (_lock)
                return _data.TryGetValue(id, out var value) ? value : default(T);
        }

        private void Reload(IDbConnection conn)
        {
            using (var table = LoadData(conn))
            {
                var items = table == null ? new List<T>() : CreateItems(table).ToList();
                var data = new Dictionary<TKey, T>(_comparer);
                foreach (var item in items)
                {
                    if (item.ID != null)
                        data[item.ID] = item;
                }
                lock (_lock)
                {
                    _items = items;
                    _data = data;
                    _loaded = true;
                }
            }
        }
    }
}

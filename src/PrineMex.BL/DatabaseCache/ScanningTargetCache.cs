using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.Domain;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.ELinq;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Class that represents a cache for any scanning target
    /// </summary>
    public abstract class ScanningTargetCache<T> : IScanningTargetCache<T> where T : class, IClonable<T>
    {
        private readonly object _lock = new object();
        /// <summary>
        /// This starts at MinValue rather than null, so the first Update with a null timestamp
        /// still triggers a load.
        /// </summary>
        private DateTime? _lastUpdate = DateTime.MinValue;
        private List<T> _cachedItems;

        /// <summary>
        /// Method that loads the scanning targets from the database
        /// </summary>
        /// <returns>List of scanning taget objects defined for the current asset service</returns>
        protected abstract List<T> ReloadCachedItems(IDbConnection connection = null);
        
        /// <summary>
        /// Constructor for the ScanningTargetCache.
        /// </summary>
        protected ScanningTargetCache()
        {
        }
        
        /// <summary>
        /// Getter that provides the list of cached items
        /// </summary>
        /// <returns>A list of cached items, typed based on derived class</returns>
        public virtual IList<T> CachedItems
        {
            get
            {
                lock (_lock)
                {
                    // Callers get clones, so changing a returned item never changes the cached
                    // copy; before any load, an empty list is returned.
                    return _cachedItems.IsNullOrEmpty() ? new List<T>(0) : _cachedItems.Select(item => item.Clone()).ToList();
                }
            }
        }

        /// <summary>
        /// Method that reloads the cache from database if any of the the currently cached items are outdated
        /// </summary>
        /// <param name="lastUpdate">When was this scanner target changed last, this is used to trigger a refresh of the value</param>
        /// <param name="connection">The connection to use, may be null</param>
        public void Update(DateTime? lastUpdate, IDbConnection connection = null)
        {
            lock (_lock)
            {
                // The cache reloads only when the timestamp changes; it does not check whether the
                // stored data is older or newer.
                if (_lastUpdate == lastUpdate)
                {
                    return;
                }

                // If the reload throws, the timestamp is left unchanged, so the next Update tries
                // again.
                _cachedItems = ReloadCachedItems(connection);
                _lastUpdate = lastUpdate;
            }
        }
        
        /// <summary>
        /// Method that forces an update of the cache, reloading all data from database
        /// </summary>
        /// <param name="connection">The connection to use, may be null</param>
        public void ForceUpdate(IDbConnection connection = null)
        {
            lock (_lock)
            {
                // The timestamp is left unchanged, so a later Update with the old timestamp still
                // skips the reload.
                _cachedItems = ReloadCachedItems(connection);
            }
        }
    }
}

/*
 * Keeps this scan server's initial network interfaces in memory. Update reloads the list only when
 * the given timestamp differs from the stored one, and it reloads under a lock. CachedItems
 * returns the current list without taking the lock.
 */
using PrineMex.Domain;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class InitialNetworkInterfacesCache : IInitialNetworkInterfacesCache
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly ISystemInitialNetworkInterfaceRepository _initialInterfaceRepository;
        private readonly IScanConfig _scanConfig;

        /// <summary>
        /// Replaced as a whole on reload and never changed in place, so a list already handed out
        /// by CachedItems keeps its old contents.
        /// </summary>
        private List<SystemInitialNetworkInterface> _items;

        private readonly object _lock = new object();

        /// <summary>
        /// Starts at DateTime.MinValue, so the first Update with any other value, null included,
        /// triggers a load.
        /// </summary>
        public DateTime? LastUpdate = DateTime.MinValue;

        public InitialNetworkInterfacesCache(IDbContextFactory dbContextFactory, ISystemInitialNetworkInterfaceRepository initialInterfaceRepository, IScanConfig scanConfig)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _initialInterfaceRepository = initialInterfaceRepository ?? throw new ArgumentNullException(nameof(initialInterfaceRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _items = new List<SystemInitialNetworkInterface>();
        }

        public void Update(DateTime? lastUpdate, IDbConnection connection = null)
        {
            lock (_lock)
            {
                if (LastUpdate == lastUpdate)
                {
                    return;
                }

                _items = ReloadCachedItems(connection);
                // Set only after the reload returns. If the reload throws, the old timestamp stays
                // and the next call tries again.
                LastUpdate = lastUpdate;
            }
        }

        public List<SystemInitialNetworkInterface> CachedItems()
        {
            return _items;
        }

        private List<SystemInitialNetworkInterface> ReloadCachedItems(IDbConnection connection = null)
        {
            // With no connection the factory opens its own context; otherwise the context is built
            // on the caller's connection.
            using (var dbContext = (connection == null) ? _dbContextFactory.Create(50, "", CaptionsIDL.Just_Sysinterface) : _dbContextFactory.Create(connection, 50, "", CaptionsIDL.Just_Sysinterface))
            {
                // Keeps only interfaces whose ScanServer equals this server's name, compared
                // case-insensitively under the current culture.
                return _initialInterfaceRepository.GetAll(dbContext)
                    .Where(a => string.Equals(a.ScanServer, _scanConfig.ThisServer, StringComparison.CurrentCultureIgnoreCase))
                    .ToList();
            }
        }
    }
}

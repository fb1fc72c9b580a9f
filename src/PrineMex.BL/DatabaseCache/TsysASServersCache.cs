using System;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Class that represents a cache of asset service definitions
    /// </summary>
    public class TsysASServersCache : CaseInsensitiveSimpleDataCache<ITsysASServersCachedRow>, ITsysASServersCache
    {
        private readonly IScanConfig _scanConfig;
        private ITsysASServersCachedRow _thisServer;

        /// <summary>
        /// Constructor which needs all dependencies
        /// </summary>
        /// <param name="scanConfig">used to lookup scanconfig settings like status</param>
        public TsysASServersCache(IScanConfig scanConfig)
        {
            // A configuration is required because its server name is used as the filter for every
            // load.
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// Getter that finds the "current" asset service
        /// </summary>
        public ITsysASServersCachedRow ThisServer
        {
            get
            {
                // The first lookup result is memoized until the next LoadData resets it.
                if (_thisServer != null)
                {
                    return _thisServer;
                }

                // Only the first returned row is used, even if the procedure returns several.
                _thisServer = GetData().FirstOrDefault();
                if (_thisServer == null)
                {
                    // An empty result throws on every access, because nothing is cached after a
                    // failed lookup.
                    throw new Exception("Unable to define this server from tsysassetservices");
                }

                return _thisServer;
            }
        }

        /// <summary>
        /// Method that loads the asset service data
        /// </summary>
        /// <param name="conn">The database connection to use to load the data</param>
        /// <returns>A datatable with asset service definitions</returns>
        protected override DataTable LoadData(IDbConnection conn)
        {
            // Clearing this here makes the next ThisServer access read from the freshly loaded
            // data.
            _thisServer = null;
            return DB.Instance.ExecuteDataset(conn, "services_GetAssetServiceList", DB.Instance.NewDBParameter("serviceType", _scanConfig.ThisServer));
        }

        /// <summary>
        /// Method that creates the object representing 1 asset service definition
        /// </summary>
        /// <param name="data">datarow with data for one asset service definition</param>
        /// <returns>TsysASServersCachedRow representing the datarow</returns>
        protected override ITsysASServersCachedRow CreateData(DataRow data)
        {
            return new TsysASServersCachedRow(data);
        }
    }
}

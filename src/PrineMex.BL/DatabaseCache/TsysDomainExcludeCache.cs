/*
 * Loads the excluded domain names that apply to this scan server into a cache, turning each
 * database row into a row object whose ID is the trimmed domain text.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// In memory storage of cached domains from the database
    /// </summary>
    public class TsysDomainExcludeCache : CaseInsensitiveSimpleDataCache<TsysDomainExcludeCachedRow>
    {
        /// <summary>
        /// Kept so LoadData can filter rows by this server's name.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        public TsysDomainExcludeCache(IScanConfig scanConfig)
        {
            _scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            // Rows with a NULL includeServer apply to every server, so both those rows and the
            // rows for this server are loaded.
            return DB.Instance.ExecuteDataset(conn, "SELECT domain FROM tsysDomainExclude WHERE ([includeServer] = @includeServer) OR ([includeServer] IS NULL)", DB.Instance.NewDBParameter("includeServer", _scanConfig.ThisServer));
        }

        protected override TsysDomainExcludeCachedRow CreateData(DataRow data)
        {
            return new TsysDomainExcludeCachedRow(
                                data["domain"].FixDbNull<string>()
                            );
        }
    }

    /// <summary>
    /// Defines a cached excluded domain in memory
    /// </summary>
    public class TsysDomainExcludeCachedRow : ICachedData<string>
    {
        public string ID { get; private set; }

        public TsysDomainExcludeCachedRow(string domain)
        {
            // Trimming makes a padded entry such as " corp.local " key as "corp.local".
            ID = domain.Trim();
        }
    }
}

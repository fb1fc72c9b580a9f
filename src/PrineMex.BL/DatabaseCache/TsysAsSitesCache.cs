/*
 * Reads the site rows whose server column matches this server's name and passes them unchanged to
 * the relations base class, which holds them under case-insensitive keys.
 */
using System;
using System.Data;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Sites assigned to this server, with case-insensitive keys.
    /// </summary>
    public class TsysAsSitesCache : CaseInsensitiveRelationsCache<string>
    {
        private readonly IScanConfig scanConfig;

        public TsysAsSitesCache(IScanConfig scanConfig)
        {
            // A missing config is rejected here, when the cache is built, instead of on the first
            // load.
            this.scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            // No column is rewritten before the table is returned, unlike the OU cache, which
            // normalises its paths first.
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysASSites WHERE server = @server", DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
        }
    }
}

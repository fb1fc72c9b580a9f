using System;
using System.Collections.Generic;
using System.Data;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    /// The cached MAC address blacklist patterns (TsysMacBlacklist).
    /// </summary>
    public interface ITsysMacBlacklistCache
    {
        /// <summary>
        /// Reloads the rows when the table changed after lastUpdate; returns whether it reloaded.
        /// </summary>
        bool Update(IDbConnection conn, DateTime? lastUpdate);

        IEnumerable<ITsysMacBlacklistCachedRow> GetData();
    }
}

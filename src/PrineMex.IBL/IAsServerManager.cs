/*
 * Lists scan servers or gets one by name, and changes their settings. Two methods switch off a
 * "now" flag for a named server. UpdateMultipleConfigProperties writes several named values in one
 * call. The context is optional and null by default on the last two members.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using System.Collections.Generic;

namespace PrineMex.IBL {
    public interface IAsServerManager {
        IList<AsServer> GetAsServers(IDbContext dbContext);
        void DisableCheckAssetRadarCompatibilityNow(string serverName, IDbContext dbContext);
        void DisableInstallRadarDriverNow(string serverName, IDbContext dbContext);
        void UpdateMultipleConfigProperties(string serverName, Dictionary<string, object> properties, IDbContext dbContext = null);
        AsServer GetAsServerByName(string serverName, IDbContext dbContext = null);
    }
}

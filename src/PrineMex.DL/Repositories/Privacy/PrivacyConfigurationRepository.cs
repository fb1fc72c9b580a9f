/*
 * Answers two questions from stored PrivacyConfiguration rows: whether metrics are allowed for a
 * named server, and which server name is on record.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Privacy;
using PrineMex.IDL.Privacy;
using PrineMex.IDL.Toolkit;
using System;
using System.Data.Entity;

namespace PrineMex.DL.Repositories.Privacy
{
    public class PrivacyConfigurationRepository : RepositoryBase<PrivacyConfiguration>, IPrivacyConfigurationRepository
    {
        public PrivacyConfigurationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public bool AllowsAdvancedMetrics(string serverName, IDbContext context)
        {
            // Null, empty or whitespace names return false before any query runs.
            if (string.IsNullOrWhiteSpace(serverName))
            {
                return false;
            }

            // Both sides are lowered, so the match ignores case; for example "SRV01" matches a row
            // holding "srv01".
            string serverNameLower = serverName?.ToLowerInvariant();

            // check if metrics are allowed on the corresponding server record
            var config = FirstOrDefault(x => x.ServerName.ToLower() == serverNameLower, context);
            // No matching row gives false, as does any AllowMetrics value other than true.
            return config?.AllowMetrics == true;
        }

        public string GetServerName(string thisServer, IDbContext context)
        {
            // check if server was identified, otherwise return the thisServer. 
            var config = FirstOrDefault(x => x.ServerName != string.Empty, context);
            // The first row with a non-empty name is used, lowered; with no such row, thisServer
            // is returned unchanged.
            return config?.ServerName?.ToLowerInvariant() ?? thisServer;
        }
    }
}

/*
 * Declares data access for PrivacyConfiguration entities. It adds a per-server check on advanced
 * metrics and a GetServerName lookup that takes this server's name and returns a string.
 */
using PrineMex.Domain.Privacy;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Privacy
{
    public interface IPrivacyConfigurationRepository : IRepositoryBase<PrivacyConfiguration>, ILsGenericRepository<PrivacyConfiguration>
    {
        bool AllowsAdvancedMetrics(string serverName, EntityFramework.Toolkit.IDbContext context);
        string GetServerName(string thisServer, EntityFramework.Toolkit.IDbContext context);
    }
}

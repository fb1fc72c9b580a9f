using System;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Configuration
{
    public class RemoteConfigurationRepository : RepositoryBase<RemoteConfiguration>, IRemoteConfigurationRepository
    {
        public RemoteConfigurationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// When the setting (category, environment and key) last changed; null when it is not
        /// stored or never changed.
        /// </summary>
        public DateTime? GetLastChangedDateByUniqueKey(IDbContext context, ConfigurationCategory category, ConfigurationEnvironment environment, string key)
        {
            return FirstOrDefault(c => c.Category == category && c.Environment == environment && c.ConfigurationKey == key, context)?.LastChanged;
        }
    }
}

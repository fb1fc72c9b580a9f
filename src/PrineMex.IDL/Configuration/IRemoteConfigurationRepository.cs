/*
 * Declares data access for RemoteConfiguration records. It adds a nullable last-changed date query
 * for the entry identified by category, environment and key; unlike the other lookups, the context
 * comes first.
 */
using System;
using EntityFramework.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Configuration
{
		public interface IRemoteConfigurationRepository : IRepositoryBase<RemoteConfiguration>, ILsGenericRepository<RemoteConfiguration>
		{
				DateTime? GetLastChangedDateByUniqueKey(IDbContext context, ConfigurationCategory category, ConfigurationEnvironment environment, string key);
		}
}

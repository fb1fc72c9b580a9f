/*
 * Declares data access for EchoGroup records keyed by Guid. It covers queries taking a lastSynced
 * time, full groups to sync, the default group's Guid, and resets of last-changed data for one
 * group or for all groups.
 */
using System;
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.Domain.Echo;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Echo
{
		public interface IEchoGroupRepository : IRepositoryBase<EchoGroup>, ILsGenericRepository<EchoGroup>
		{
				EchoGroup GetGroupWithConfig(Guid groupId, IDbContext context);
				List<EchoGroup> GetUpdatedGroups(DateTime lastSynced, IDbContext context);
				List<EchoGroup> GetFullGroupsToSync(IDbContext context);
				Guid GetDefaultGroupId(IDbContext context);
				void ResetLastChangedForGroupId(Guid groupId, IDbContext context);
				void ResetLastChangedForAllGroups(IDbContext context);
		}
}

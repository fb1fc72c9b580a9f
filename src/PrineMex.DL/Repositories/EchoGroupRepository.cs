/*
 * Reads EchoGroup rows and updates their timestamps through Entity Framework, each method opening
 * a ContextManager over the caller's context and the factory from RepositoryBase. Reads eager-load
 * Schedule and each EchoGroupUrl's ScanServer, so callers get a group's configuration in one
 * query. LastChanged acts as the sync marker: the reset methods set it from IDateTimeService, and
 * GetUpdatedGroups returns groups stamped later than a caller's last sync time.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Echo;
using PrineMex.IDL.Echo;
using PrineMex.IDL.Toolkit;
using Z.EntityFramework.Plus;
using ContextManager = PrineMex.DL.Toolkit.ContextManager;
using PrineMex.Utilities;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// EchoGroupRepository
    /// </summary>
    public class EchoGroupRepository : RepositoryBase<EchoGroup>, IEchoGroupRepository
    {
        /// <summary>
        /// Supplies the timestamps written to LastChanged; the constructor rejects null.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;

        #region ContructorDesctructor
        public EchoGroupRepository(IDbContextFactory dbContextFactory, IDateTimeService dateTimeService) : base(dbContextFactory)
        {
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }
        #endregion

        #region GetsAndDeletes
        public EchoGroup GetGroupWithConfig(Guid groupId, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context))
            {
                var query = GetGroup(groupId, contextManager.Context);
                // Runs the query that GetGroup builds, with its filter and eager loads; returns
                // null when no group has that id.
                return query.FirstOrDefault();
            }
        }
        public Guid GetDefaultGroupId(IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context))
            {
                IQueryable<EchoGroup> query = this.GetDbSet(contextManager.Context);

                // Only the Id column is selected. With no row marked Default the result is
                // default(Guid); with several, no ordering is applied, so which one comes back is
                // not fixed.
                return query.Where(x => x.Default).Select(x => x.Id).FirstOrDefault();
            }
        }

        public List<EchoGroup> GetUpdatedGroups(DateTime lastSynced, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context))
            {
                IQueryable<EchoGroup> query = this.GetDbSet(contextManager.Context);

                // The comparison is strict: with lastSynced at 10:00, a group stamped exactly
                // 10:00 is left out and one stamped 10:00:01 is returned.
                return query.Where(x => x.LastChanged > lastSynced).Include(x => x.Schedule).Include(x => x.EchoGroupUrls.Select(y => y.ScanServer))
                    .ToList();
            }
        }

        /// <summary>
        /// Builds the query without running it; GetGroupWithConfig enumerates it.
        /// </summary>
        private IQueryable<EchoGroup> GetGroup(Guid groupId, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context))
            {
                IQueryable<EchoGroup> query = this.GetDbSet(contextManager.Context);

                query = query
                    .Where(x => x.Id == groupId)
                    .Include(x => x.Schedule)
                    .Include(x => x.EchoGroupUrls.Select(y => y.ScanServer));

                return query;
            }
        }
        #endregion

        #region Update
        public void ResetLastChangedForGroupId(Guid groupId, IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context))
            {
                IQueryable<EchoGroup> query = this.GetDbSet(contextManager.Context);

                // First throws InvalidOperationException when no group has this id, so an unknown
                // id fails instead of being skipped.
                var echoGroup = query.First(x => x.Id == groupId);

                echoGroup.LastChanged = _dateTimeService.GetDatabaseDateTime();

                contextManager.SaveChanges();
            }
        }

        public void ResetLastChangedForAllGroups(IDbContext context)
        {
            using (var contextManager = new ContextManager(this.DbContextFactory, context))
            {
                IQueryable<EchoGroup> query = this.GetDbSet(contextManager.Context);

                // Z.EntityFramework.Plus Update runs one set-based UPDATE over every EchoGroup row
                // without loading entities, so all groups get the same stamp and count as changed
                // for any later GetUpdatedGroups call.
                query.Update(x => new EchoGroup()
                {
                    LastChanged = _dateTimeService.GetDatabaseDateTime()
                });

                contextManager.SaveChanges();
            }
        }
        #endregion

        #region PartialScan

        #region GetsLists
        
        /// <summary>
        /// Returns every group, with no LastChanged filter, and the same eager loads as
        /// GetUpdatedGroups.
        /// </summary>
        public List<EchoGroup> GetFullGroupsToSync(IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                IQueryable<EchoGroup> query = GetDbSet(contextManager.Context);

                return query.Include(x => x.Schedule).Include(x => x.EchoGroupUrls.Select(y => y.ScanServer))
                    .ToList();
            }
        }
        #endregion
        #endregion

    }
}

/*
 * Stores and queries auto-update version records through a shared repository base, wrapping the
 * caller's context in a ContextManager in every method except IsZipFileEmpty. Metadata reads
 * project only the light columns and rebuild domain objects in memory, so the ZipFile payload is
 * left out unless FindByVersion is asked for it. Calls that read or write full records raise the
 * command timeout to 300 seconds and then put the previous value back. Valid-flag updates and
 * deletes run as set-based statements through Z.EntityFramework.Plus. GetVersionToInstall builds
 * on GetAllVersions to pick the newest valid version for the server's role.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using log4net;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.AutoUpdater;
using PrineMex.IDL.AutoUpdater;
using PrineMex.IDL.Toolkit;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.AutoUpdater
{
    public class AutoUpdateRepository : RepositoryBase<Domain.AutoUpdater.AutoUpdate>, IAutoUpdateRepository
    {
        public AutoUpdateRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<Domain.AutoUpdater.AutoUpdate> GetAllVersions(EntityFramework.Toolkit.IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var dbSet = GetDbSet(contextManager.Context);
                // The anonymous projection limits the SQL SELECT to these columns. The second
                // Select runs after ToList, in memory, because EF6 cannot construct a mapped
                // entity type inside a LINQ to Entities projection.
                return dbSet.Select(x => new
                {
                    x.VersionInternal,
                    x.IsValid,
                    x.Severity,
                    x.SpaceRequiredMb,
                    x.Id,
                    x.Description,
                    x.IsManualInstallationRequired
                }).ToList().Select(x => new Domain.AutoUpdater.AutoUpdate
                {
                    VersionInternal = x.VersionInternal,
                    IsValid = x.IsValid,
                    Severity = x.Severity,
                    SpaceRequiredMb = x.SpaceRequiredMb,
                    Id = x.Id,
                    Description = x.Description,
                    IsManualInstallationRequired = x.IsManualInstallationRequired
                }).ToList();
            }
        }

        public Domain.AutoUpdater.AutoUpdate FindByVersion(string version, bool includeZipFile, EntityFramework.Toolkit.IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Loading the whole entity brings the ZipFile column along, which is why the
                // timeout is raised for this branch only.
                if (includeZipFile)
                {
                    // The original value may be null, meaning the provider default; writing null
                    // back restores that default.
                    var originalTimeout = GetCommandTimeout(contextManager);
                    SetCommandTimeout(contextManager, 300);
                    var ret = GetDbSet(contextManager.Context)
                        .FirstOrDefault(x => x.VersionInternal == version);
                    SetCommandTimeout(contextManager, originalTimeout);
                    return ret;
                }

                // This is the metadata-only path. It returns null when no row has this version,
                // and the first match when there are several.
                var select = GetDbSet(contextManager.Context).Where(x => x.VersionInternal == version).Select(x => new
                {
                    x.VersionInternal,
                    x.IsValid,
                    x.Severity,
                    x.SpaceRequiredMb,
                    x.Id,
                    x.Description,
                    x.IsManualInstallationRequired
                }).FirstOrDefault();
                // The domain object is built outside the query for the same EF6 projection reason
                // as in GetAllVersions.
                return select == null ? null : new Domain.AutoUpdater.AutoUpdate
                {
                    VersionInternal = select.VersionInternal,
                    IsValid = select.IsValid,
                    Severity = select.Severity,
                    SpaceRequiredMb = select.SpaceRequiredMb,
                    Id = select.Id,
                    Description = select.Description,
                    IsManualInstallationRequired = select.IsManualInstallationRequired
                };
            }
        }

        public Domain.AutoUpdater.AutoUpdate InsertNewVersion(Domain.AutoUpdater.AutoUpdate autoUpdate,
            EntityFramework.Toolkit.IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var originalTimeout = GetCommandTimeout(contextManager);
                SetCommandTimeout(contextManager, 300);
                var ret = AddAndSave(autoUpdate, contextManager.Context);
                SetCommandTimeout(contextManager, originalTimeout);
                return ret;
            }
        }

        public Domain.AutoUpdater.AutoUpdate UpdateVersion(Domain.AutoUpdater.AutoUpdate autoUpdate, EntityFramework.Toolkit.IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var originalTimeout = GetCommandTimeout(contextManager);
                SetCommandTimeout(contextManager, 300);
                var ret = UpdateAndSave(autoUpdate, contextManager.Context);
                SetCommandTimeout(contextManager, originalTimeout);
                return ret;
            }
        }

        /// <summary>
        /// Update issues one UPDATE statement without loading or tracking entities. It returns the
        /// affected row count, which is 0 for an unknown version.
        /// </summary>
        public int SetVersionValid(string version, EntityFramework.Toolkit.IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Where(x => x.VersionInternal == version).Update(x =>
                    new Domain.AutoUpdater.AutoUpdate
                    {
                        IsValid = true
                    });
            }
        }

        /// <summary>
        /// Delete issues one DELETE statement and returns the affected row count. Entities already
        /// tracked by the context are not detached.
        /// </summary>
        public int DeleteVersion(string version, EntityFramework.Toolkit.IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(contextManager.Context).Where(x => x.VersionInternal == version).Delete();
            }
        }

        /// <summary>
        /// A null timeout makes the ObjectContext fall back to the provider's default command
        /// timeout.
        /// </summary>
        private static void SetCommandTimeout(ContextManager contextManager, int? timeout)
        {
            ((IObjectContextAdapter)contextManager.Context).ObjectContext.CommandTimeout = timeout;
        }

        private static int? GetCommandTimeout(ContextManager contextManager)
        {
            return ((IObjectContextAdapter)contextManager.Context).ObjectContext.CommandTimeout;
        }

        /// <summary>
        /// Filtering and ordering happen in memory over the metadata list. Fetcher servers take
        /// Severity.All rows and other servers take Severity.Update rows. The result is null when
        /// no valid row matches.
        /// </summary>
        public Domain.AutoUpdater.AutoUpdate GetVersionToInstall(bool isFetcherServer, EntityFramework.Toolkit.IDbContext context)
        {
            var allVersions = GetAllVersions(context);
            return (isFetcherServer
                ? allVersions.Where(x => x.IsValid && x.Severity == Severity.All)
                : allVersions.Where(x => x.IsValid && x.Severity == Severity.Update))
                .OrderByDescending(x => x.Version)
                .FirstOrDefault();
        }

        public void RemoveAllEntriesAndSave(EntityFramework.Toolkit.IDbContext context)
        {
            RemoveAllAndSave(context);
        }

        /// <summary>
        /// Returns true only when a row with this version exists and its ZipFile is null. An
        /// unknown version gives false.
        /// </summary>
        public bool IsZipFileEmpty(string version, EntityFramework.Toolkit.IDbContext context)
        {
            return GetDbSet(context).Any(x => x.VersionInternal == version && x.ZipFile == null);
        }

        public Domain.AutoUpdater.AutoUpdate GetPendingAutoUpdateForService(string serverName, EntityFramework.Toolkit.IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var pending = (int)Domain.Enums.AutoUpdateStatus.PendingDownloadToServer;
                // updateIds stays an IQueryable, so its Contains below is composed into the same
                // SQL statement rather than run as a separate query.
                var updateIds = contextManager.Context.Set<AsServerAutoUpdate>()
                    .Where(s => s.ScanServerName == serverName && s.Status == pending)
                    .Select(s => s.AutoUpdateId);
                // Returns the full entity, including ZipFile, for the first matching update. There
                // is no ordering, so with several pending rows the choice is left to the database.
                return GetDbSet(contextManager.Context).FirstOrDefault(u => updateIds.Contains(u.Id));
            }
        }
    }
}

/*
 * Loads workgroup scanning targets for a server, either every target of that server with its
 * scanner or the first one matching a workgroup and server name regardless of case. Each query
 * runs through a ContextManager built from the factory and the caller's context, and its results
 * are materialized before that manager is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class WorkgroupScanningTargetRepository : RepositoryBase<WorkgroupScanningTarget>,
        IWorkgroupScanningTargetRepository
    {
        public WorkgroupScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<WorkgroupScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                // ScanningScanner is eager-loaded and ToList runs inside the using block, so
                // results stay usable after the scope closes. Server names match by plain equality
                // here.
                return GetDbSet(ctx.Context).Include(item => item.ScanningScanner)
                    .Where(x => x.ServerName == serverName).ToList();
            }
        }

        public WorkgroupScanningTarget FindBy(string workgroup, string servername, IDbContext context)
        {
            using (var ctx = new ContextManager(DbContextFactory, context))
            {
                // Both sides are lowercased, so "HOME" matches "home". Returns null when nothing
                // matches.
                return GetDbSet(ctx.Context).FirstOrDefault(x =>
                    x.Workgroup.ToLower() == workgroup.ToLower() && x.ServerName.ToLower() == servername.ToLower());
            }
        }
    }

}

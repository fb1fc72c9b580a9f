/*
 * Adds an Include extension that chooses how much related data an SccmServer query loads, and a
 * repository that reads the sites belonging to one SCCM server. The extension only shapes the
 * query, and nothing runs until the caller enumerates it. The site lookup runs through a
 * ContextManager built from the repository's factory and the caller's context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.SQL_Server;
using PrineMex.Domain.Sccm;
using PrineMex.IDL;
using PrineMex.IDL.Sccm;
using EntityFramework.Toolkit;
using PrineMex.IDL.Toolkit;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.Sccm
{
    public static class SccmServerRepositoryExtensions
    {
        /// <summary>
        /// Maps a FetchType to a set of eager loads. None returns the query unchanged, Shallow adds
        /// eight IncludeOptimizedByPath calls, and Deep adds the same eight plus two more, so a
        /// Deep result covers everything Shallow loads.
        /// </summary>
        public static IQueryable<SccmServer> Include(this IQueryable<SccmServer> query, FetchType fetchType)
        {
            switch (fetchType)
            {
                case FetchType.None:
                    return query;
                case FetchType.Shallow:
                    return query
                        .IncludeOptimizedByPath(q.yx(544651269))
                        .IncludeOptimizedByPath(q.yx(544651281))
                        .IncludeOptimizedByPath(q.yx(544651311))
                        .IncludeOptimizedByPath(q.yx(544700330))
                        .IncludeOptimizedByPath(q.yx(544700346))
                        .IncludeOptimizedByPath(q.yx(544700375))
                        .IncludeOptimizedByPath(q.yx(544700406))
                        .IncludeOptimizedByPath(q.yx(544700203));
                case FetchType.Deep:
                    return query
                        .IncludeOptimizedByPath(q.yx(544651269))
                        .IncludeOptimizedByPath(q.yx(544651281))
                        .IncludeOptimizedByPath(q.yx(544651311))
                        .IncludeOptimizedByPath(q.yx(544700330))
                        .IncludeOptimizedByPath(q.yx(544700346))
                        .IncludeOptimizedByPath(q.yx(544700375))
                        .IncludeOptimizedByPath(q.yx(544700406))
                        .IncludeOptimizedByPath(q.yx(544700203))
                        .IncludeOptimizedByPath(q.yx(544700246))
                        .IncludeOptimizedByPath(q.yx(544700033));
                default:
                    // Any FetchType value outside the three handled cases, such as an integer cast
                    // to the enum, ends here with the rejected value attached to the exception.
                    throw new ArgumentOutOfRangeException(q.yx(544700078), fetchType, null);
            }
        }
    }

    public class SccmSiteRepository : RepositoryBase<SccmSite>, ISccmSiteRepository
    {
        public SccmSiteRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public List<SccmSite> GetSitesByServer(int sccmServerId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // AsNoTracking returns sites that this context does not track. ToList runs inside
                // the using block, so the query executes before the manager is disposed.
                return GetDbSet(contextManager.Context)
                    .AsNoTracking()
                    .Where(s => s.SccmServerId == sccmServerId)
                    .ToList();
            }
        }
    }
}

/*
 * Repository for MacApplication records that adds one lookup: an asset's applications, each loaded
 * with its SoftwareUni. The lookup runs through a ContextManager built from the factory and the
 * caller's context.
 */
using System.Collections.Generic;
using System.Linq;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using EntityFramework.Toolkit;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.Entity;
using PrineMex.Utilities;

namespace PrineMex.DL.Repositories
{
    public class MacApplicationRepository : RepositoryBase<MacApplication>, IMacApplicationRepository
    {
        public MacApplicationRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<MacApplication> GetByAssetId(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(this.DbContextFactory, context: context))
            {
                // ToList runs the query before the using block disposes the manager. The result is
                // an empty list when the asset has no applications.
                return GetDbSet(cm.Context).Where(a => a.AssetId == assetId).Include(a => a.SoftwareUni).ToList();
            }
        }
    }
}

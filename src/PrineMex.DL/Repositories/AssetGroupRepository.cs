/*
 * Manages asset groups and the AssetGroupLink rows that tie assets to them. Link rows are written
 * and read with raw SQL on the DatabaseContext held by a ContextManager, bypassing EF change
 * tracking, and AddAssetGroupLink reads the new row's ID back through GetAssetGroupLinkId on the
 * same context.
 */
using System.Collections.Generic;
using EntityFramework.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public class AssetGroupRepository : RepositoryBase<AssetGroup>, IAssetGroupRepository
    {
        #region Public Constructors

        public AssetGroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public AssetGroup GetAssetGroupById(int id, IDbContext context)
        {
             return FirstOrDefault(item => item.AssetGroupId == id, context);
        }

        public void DeleteAssetGroupLink(int assetGroupId, int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                ((DatabaseContext)cm.Context).Database.ExecuteSqlCommand("DELETE FROM AssetGroupLink WHERE AssetID = @p0 AND AssetGroupID = @p1", assetId, assetGroupId);
            }
        }

        public long AddAssetGroupLink(int assetGroupId, int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                ((DatabaseContext)cm.Context).Database.ExecuteSqlCommand("INSERT INTO AssetGroupLink(AssetID, AssetGroupID) VALUES (@p0, @p1)", assetId, assetGroupId);

                // The ID is found by the asset and group pair rather than returned by the insert,
                // so if that pair already had a row the one found may not be the new one.
                return GetAssetGroupLinkId(assetGroupId, assetId, cm.Context);
            }
        }

        public long GetAssetGroupLinkId(int assetGroupId, int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Blocks on the async query and yields 0 when no link matches the pair.
                return ((DatabaseContext)cm.Context).Database.SqlQuery<long>("SELECT ID FROM AssetGroupLink WHERE AssetID = @p0 AND AssetGroupID = @p1", assetId, assetGroupId).FirstOrDefaultAsync().Result;
            }
        }

        public void AddAssetsToDefaultGroup(IEnumerable<int> assetGroupLinksToCreate, IDbContext context)
        {
            // Builds one VALUES row per id with group -1; ids 5 and 7 give "(5, -1),(7, -1)" once
            // the trailing comma is trimmed, and an empty sequence gives an empty string.
            var sql = assetGroupLinksToCreate.Aggregate(string.Empty, (current, assetId) => current + string.Format("({0}, -1),", assetId))?.TrimEnd(',');

            if(string.IsNullOrWhiteSpace(sql))
            {
                return;
            }

            // With no column list, each row's two values fill the table's insertable columns in
            // order; NOT EXISTS skips assets already linked to any group, but a repeated id within
            // the input is not filtered.
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                ((DatabaseContext)cm.Context).Database.ExecuteSqlCommand("INSERT INTO [dbo].[AssetGroupLink] SELECT * FROM (VALUES " + sql + ") AS AD(A,B) WHERE NOT EXISTS (SELECT * FROM [dbo].[AssetGroupLink] WHERE [AssetID] = AD.A)"); 
            }
        }
        #endregion Public Methods
    }
}

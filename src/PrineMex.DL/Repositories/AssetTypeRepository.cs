/*
 * Provides AssetType data access through RepositoryBase and exposes it as IAssetTypeRepository,
 * adding one lookup of a single asset type by its id.
 */
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Transactions;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Core;
using log4net;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories {
    public class AssetTypeRepository
        : RepositoryBase<AssetType>,
            IAssetTypeRepository {
        public AssetTypeRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory) {
        }

        /// <summary>
        /// Filters on Id equal to the given id and hands the caller's context on to the base
        /// FirstOrDefault, rather than choosing a context here.
        /// </summary>
        public AssetType GetAssetTypeById(int id,
                                          IDbContext context) {
            return FirstOrDefault(assetType => assetType.Id == id,
                                  context);
        }
    }
}

/*
 * Reads and prunes error rows recorded against assets. Lookups by asset id, optionally narrowed by
 * error type, go through the base class's FindBy. The server-name total runs a stored SQL text on
 * the passed IDB instead of the EF context. The removal method loads an asset's errors through a
 * ContextManager context, deletes the matching ones and saves once.
 */
using System.Collections.Generic;
using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.DL.Repositories
{
    public class AssetErrorRepository : RepositoryBase<AssetError>, IAssetErrorRepository
    {
        #region Public Constructors

        public AssetErrorRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public IList<AssetError> GetErrorsByAssetId(int assetId, IDbContext context)
        {
            return FindBy(x => x.AssetId == assetId, context);
        }

        public IList<AssetError> GetErrorsByAssetIdAndErrorType(int assetId, AssetErrorType type, IDbContext context)
        {
            return FindBy(x => x.AssetId == assetId && x.Errortype == type, context);
        }

        public int GetTotalErrorsByServerName(string serverName, IDB database, IDbContext context)
        {
            // The query text is a compile-time constant from SQLFile; its @ServerName parameter is
            // bound here, and the context argument plays no part in this method.
            const string sql = SQLFile.AssetErrorRepository.GetErrorTotalByServerName;

            return (int)database.ExecuteScalar(sql, DB.Instance.NewDBParameter("@ServerName", serverName));
        }

        /// <summary>
        /// Removes all the error if it is a CredentialError, ConnectionError or VmwareError
        /// </summary>
        public void RemoveCredentialAndConnectionAndVmwareErrors(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // All errors for the asset are materialised first, so the type filter below runs
                // in memory rather than in the query.
                var assets = GetDbSet(cm.Context).Where(err => err.AssetId == assetId).ToList();

                if (assets.Count <= 0)
                {
                    return;
                }

                var assetErrorsClean = new List<AssetError>();

                foreach (var a in assets)
                {
                    if (a.Errortype == AssetErrorType.CredentialError ||
                        a.Errortype == AssetErrorType.ConnectionError ||
                        a.Errortype == AssetErrorType.VmwareError)
                    {
                        assetErrorsClean.Add(a);
                    }
                }

                // Deletes are queued on the context and committed by a single SaveChanges, so
                // nothing is written when no row has one of the three types.
                if (assetErrorsClean.Count > 0)
                {
                    foreach (var a in assetErrorsClean)
                    {
                        cm.Context.Delete(a);
                    }
                    cm.Context.SaveChanges();
                }
            }
        }

        #endregion Public Methods
    }
}

/*
 * Serves AutoUpdateHistory records under IAutoUpdateHistoryRepository; it declares no methods, so
 * callers of the interface get RepositoryBase's implementation specialised for that entity.
 */
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Transactions;
using EntityFramework.Toolkit;
using EntityFramework.Toolkit.Core;
using log4net;
using PrineMex.Domain.AutoUpdater;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;
using PrineMex.IDL.AutoUpdater;
using PrineMex.IDL.Toolkit;
using Z.EntityFramework.Plus;

namespace PrineMex.DL.Repositories.AutoUpdater {
    public class AutoUpdateHistoryRepository
        : RepositoryBase<AutoUpdateHistory>, IAutoUpdateHistoryRepository {
        /// <summary>
        /// Only forwards the context factory to RepositoryBase; no other setup happens.
        /// </summary>
        public AutoUpdateHistoryRepository(
            IDbContextFactory dbContextFactory) : base(dbContextFactory) {}
    }
}

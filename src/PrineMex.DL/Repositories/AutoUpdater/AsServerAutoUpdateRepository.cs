/*
 * Serves AsServerAutoUpdate records as IAsServerAutoUpdateRepository; its operations come from
 * RepositoryBase, and the class itself holds no state and only passes the factory on.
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
    public class AsServerAutoUpdateRepository
        : RepositoryBase<AsServerAutoUpdate>, IAsServerAutoUpdateRepository {
        /// <summary>
        /// Takes the context factory and hands it unchanged to the base constructor.
        /// </summary>
        public AsServerAutoUpdateRepository(
            IDbContextFactory dbContextFactory) : base(dbContextFactory) {}
    }
}

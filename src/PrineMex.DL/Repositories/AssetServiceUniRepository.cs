/*
 * Gives AssetServiceUni entities a repository that declares no members of its own, so all of its
 * data access comes from RepositoryBase specialised for that entity.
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
    public class AssetServiceUniRepository : RepositoryBase<AssetServiceUni>{
        /// <summary>
        /// The factory goes straight to the base constructor, and nothing else is set up here.
        /// </summary>
        public AssetServiceUniRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) {
        }
    }
}

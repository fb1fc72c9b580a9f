/*
 * Gives VmwareProductInfo records a repository that relies entirely on RepositoryBase and adds no
 * members of its own.
 */
namespace PrineMex.DL.Repositories.Vmware
{
    using PrineMex.DL.Repositories.Base;
    using PrineMex.IDL.Toolkit;
    using PrineMex.Domain.vCenter;

    public class ProductInfoRepository : RepositoryBase<VmwareProductInfo>
    {
        /// <summary>
        /// The factory goes unchanged to the base constructor.
        /// </summary>
        public ProductInfoRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

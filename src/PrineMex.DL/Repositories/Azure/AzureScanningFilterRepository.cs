/*
 * Repository for AzureScanningFilter entities that adds nothing of its own; all of its data access
 * comes from RepositoryBase, built with the context factory.
 */
using PrineMex.Domain.AzureScanning;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Azure;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Azure
{
    public class AzureScanningFilterRepository : RepositoryBase<AzureScanningFilter>, IAzureScanningFilterRepository
    {
        public AzureScanningFilterRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

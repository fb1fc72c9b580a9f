/*
 * Repository for AzureVirtualMachine entities that adds nothing of its own; all of its data access
 * comes from RepositoryBase, built with the context factory.
 */
using PrineMex.Domain.AzureScanning;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.Azure;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Azure
{
    public class AzureVirtualMachineRepository : RepositoryBase<AzureVirtualMachine>, IAzureVirtualMachineRepository
    {
        public AzureVirtualMachineRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Azure
{
    /// <summary>
    /// Repository of AzureVirtualMachine rows; implemented by AzureVirtualMachineRepository in the data layer.
    /// </summary>
    public interface IAzureVirtualMachineRepository : IRepositoryBase<AzureVirtualMachine>, ILsGenericRepository<AzureVirtualMachine>
    {
    }
}

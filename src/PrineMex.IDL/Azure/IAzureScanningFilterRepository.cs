using EntityFramework.Toolkit;
using PrineMex.Domain.AzureScanning;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Azure
{
    /// <summary>
    /// Repository of AzureScanningFilter rows; implemented by AzureScanningFilterRepository in the data layer.
    /// </summary>
    public interface IAzureScanningFilterRepository : IRepositoryBase<AzureScanningFilter>, ILsGenericRepository<AzureScanningFilter>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.Mac;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Mac
{
    /// <summary>
    /// Repository of MacOsInfo rows; implemented by MacOsInfoRepository in the data layer.
    /// </summary>
    public interface IMacOsInfoRepository : IRepositoryBase<MacOsInfo>, ILsGenericRepository<MacOsInfo>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.IpLocation;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.IpLocation
{
    /// <summary>
    /// Repository of IpLocation rows; implemented by IpLocationRepository in the data layer.
    /// </summary>
    public interface IIpLocationRepository : IRepositoryBase<PrineMex.Domain.IpLocation.IpLocation>, ILsGenericRepository<PrineMex.Domain.IpLocation.IpLocation>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.vCenter;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Vmware
{
    /// <summary>
    /// Repository of DataCenter rows; implemented by DatacenterRepository in the data layer.
    /// </summary>
    public interface IDatacenterRepository : IRepositoryBase<DataCenter>, ILsGenericRepository<DataCenter>
    {
    }
}

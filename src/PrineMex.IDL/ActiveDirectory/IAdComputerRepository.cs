using EntityFramework.Toolkit;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.ActiveDirectory
{
    /// <summary>
    /// Repository of AdComputer rows; implemented by AdComputerRepository in the data layer.
    /// </summary>
    public interface IAdComputerRepository : IRepositoryBase<AdComputer>, ILsGenericRepository<AdComputer>
    {
    }
}

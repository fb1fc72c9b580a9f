using PrineMex.Domain;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of the operating system rows of assets; implemented by OperatingSystemRepository in the data layer.
    /// </summary>
    public interface IOperatingSystemRepository : IRepositoryBase<Operatingsystem>, ILsGenericRepository<Operatingsystem>
    {
    }
}

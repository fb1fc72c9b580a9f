using EntityFramework.Toolkit;
using PrineMex.Domain.Linux;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Linux
{
    /// <summary>
    /// Repository of LinuxSystem rows; implemented by LinuxSystemRepository in the data layer.
    /// </summary>
    public interface ILinuxSystemRepository : IRepositoryBase<LinuxSystem>, ILsGenericRepository<LinuxSystem>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of SysAntivirus rows; implemented by SysAntivirusRepository in the data layer.
    /// </summary>
    public interface ISysAntivirusRepository : IRepositoryBase<SysAntivirus>, ILsGenericRepository<SysAntivirus>
    {
    }
}

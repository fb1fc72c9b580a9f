using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Lec;
using PrineMex.IDL.Toolkit;
using PrineMex.Utilities.Data;

namespace PrineMex.IDL
{
    /// <summary>
    /// Repository of Antivirus rows; implemented by AntivirusRepository in the data layer.
    /// </summary>
    public interface IAntivirusRepository : IRepositoryBase<Antivirus>, ILsGenericRepository<Antivirus>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Lec
{
    /// <summary>
    /// Repository of SystemReport rows; implemented by SystemReportRepository in the data layer.
    /// </summary>
    public interface ISystemReportRepository : IRepositoryBase<SystemReport>, ILsGenericRepository<SystemReport>
    {
    }
}

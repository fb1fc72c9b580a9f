using EntityFramework.Toolkit;
using PrineMex.Domain.Lec;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Lec
{
    /// <summary>
    /// Repository of CloudPrerequisitesCheck rows; implemented by CloudPrerequisitesCheckRepository in the data layer.
    /// </summary>
    public interface ICloudPrerequisitesCheckRepository : IRepositoryBase<CloudPrerequisitesCheck>, ILsGenericRepository<CloudPrerequisitesCheck>
    {
    }
}

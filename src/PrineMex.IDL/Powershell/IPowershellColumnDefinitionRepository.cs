using EntityFramework.Toolkit;
using PrineMex.Domain.Powershell;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Powershell
{
    /// <summary>
    /// Repository of PowershellColumnDefinition rows; implemented by PowershellColumnDefinitionRepository in the data layer.
    /// </summary>
    public interface IPowershellColumnDefinitionRepository : IRepositoryBase<PowershellColumnDefinition>, ILsGenericRepository<PowershellColumnDefinition>
    {
    }
}

using EntityFramework.Toolkit;
using PrineMex.Domain.Privacy;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Privacy
{
    /// <summary>
    /// Repository of AmqDefinition rows; implemented by AMQDefinitionRepository in the data layer.
    /// </summary>
    public interface IAMQDefinitionRepository : IRepositoryBase<AmqDefinition>, ILsGenericRepository<AmqDefinition>
    {
    }
}

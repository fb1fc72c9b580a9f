/*
 * Gives AmqDefinition entities a repository that adds nothing to the base class's shared
 * operations and is built from the supplied context factory.
 */
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain.Privacy;
using PrineMex.IDL.Privacy;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Privacy
{
    public class AMQDefinitionRepository : RepositoryBase<AmqDefinition>, IAMQDefinitionRepository
    {
        public AMQDefinitionRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }
    }
}

/*
 * Declares data access for RecognitionPrerequisites records, adding a lookup by server name
 * string.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IDL.Configuration
{
    public interface IRecognitionPrerequisitesRepository : IRepositoryBase<RecognitionPrerequisites>, ILsGenericRepository<RecognitionPrerequisites>
    {
        RecognitionPrerequisites GetPrerequisites(string serverName, IDbContext context);
    }
}

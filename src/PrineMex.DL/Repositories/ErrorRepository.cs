/*
 * Looks up one Error record by its id, handing the caller's context to the base class's context
 * manager and querying that context's set of errors.
 */
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.DL.Toolkit;
using PrineMex.Domain;
using PrineMex.IDL;
using PrineMex.IDL.Toolkit;
using System.Linq;

namespace PrineMex.DL.Repositories
{
    public class ErrorRepository : RepositoryBase<Error>, IErrorRepository
    {
        public ErrorRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public Error GetError(int errorId, IDbContext context)
        {
            // The manager is disposed when the method returns, after the query below has run.
            using var contextManager = GetContextManager(context);

            // Returns the default value, rather than throwing, when no record has the given id.
            return GetDbSet(contextManager.Context)
                .FirstOrDefault(e => e.ErrorId == errorId);
        }
    }
}

using System.Linq;
using EntityFramework.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Configuration;
using PrineMex.IDL;
using PrineMex.IDL.Configuration;
using PrineMex.IDL.Toolkit;

namespace PrineMex.DL.Repositories.Configuration
{
    /// <summary>
    /// This looks up RecognitionPrerequisites by server name, and the caller passes in the context
    /// to use.
    /// </summary>
    public class RecognitionPrerequisitesRepository : RepositoryBase<RecognitionPrerequisites>, IRecognitionPrerequisitesRepository
    {
        public RecognitionPrerequisitesRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Get the prerequisites stored for the given server.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="context">the database context.</param>
        /// <returns>A <see cref="RecognitionPrerequisites"/> object which contains the required information from the database.</returns>
        public RecognitionPrerequisites GetPrerequisites(string serverName, IDbContext context)
        {
            // The match is plain string equality on ServerName, and the result is null when no row
            // matches. A null serverName matches nothing here, so it comes back null too.
            return FirstOrDefault(x => x.ServerName == serverName, context);
        }
    }
}

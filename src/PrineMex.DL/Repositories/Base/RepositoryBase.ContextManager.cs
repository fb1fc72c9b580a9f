using System.Runtime.CompilerServices;
using EntityFramework.Toolkit;
using PrineMex.DL.Toolkit;

namespace PrineMex.DL.Repositories.Base
{
    public partial class RepositoryBase<T>
    {
        /// <summary>
        /// A manager over the given context, or over a new one (owned by the manager) when the
        /// context is null.
        /// </summary>
        protected ContextManager GetContextManager(IDbContext context, [CallerLineNumber] int sourceLineNumber = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            return new ContextManager(this.DbContextFactory, context, null, sourceLineNumber, memberName, sourceFilePath);
        }
    }
}

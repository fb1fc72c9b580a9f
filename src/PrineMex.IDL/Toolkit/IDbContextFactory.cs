/*
 * Declares creation of database contexts, either fresh or over a given IDbConnection. The
 * caller-info attributes make the compiler fill in the calling line, member and file, so callers
 * leave them out.
 */
using System.Runtime.CompilerServices;
using EntityFramework.Toolkit;
using System.Data;

namespace PrineMex.IDL.Toolkit
{
    public interface IDbContextFactory
    {
        IDbContext Create(
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = ""
        );
        IDbContext Create(IDbConnection connection,
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = ""
        );
    }
}

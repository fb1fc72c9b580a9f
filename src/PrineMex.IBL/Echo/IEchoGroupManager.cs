/*
 * Contract for creating echo groups, including a default group built from an AsServer, and for
 * resetting LastChanged on all groups.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Echo;

namespace PrineMex.IBL.Echo
{
    public interface IEchoGroupManager
    {
        EchoGroup CreateEchoGroup( EchoGroup group, IDbContext dbContext );
        EchoGroup CreateDefaultEchoGroup( AsServer asServer, IDbContext dbContext );
        void ResetLastChangedForAllGroups( IDbContext dbContext );
    }
}

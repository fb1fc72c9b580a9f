/*
 * Contract for scanning a vCenter by address and credentials and for saving it with an int result.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain.vCenter;

namespace PrineMex.IBL.Vmware
{
    public interface IVCenterManager
    {
        VCenter Scan( string username , string password , string ipAddress );
        int SaveOrUpdateData( VCenter vCenter , IDbContext dbContext );
    }
}

/*
 * Contract for scanning an Intune container from an email, app id and password, and for checking a
 * SystemCredential. It also saves a container, requests a rescan of one asset id, and interrupts
 * work for a named scan server.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Intune;
using PrineMex.Utilities.HttpClient;
using PrineMex.IDL.ScanningTargets;
using PrineMex.IDL.Toolkit;

namespace PrineMex.IBL.Intune
{
    public interface IIntuneManager
    {
        IntuneContainer ScanIntuneContainer( string email, string appId, string password );
        CredentialCheckResult IsValidCredential( SystemCredential credential );
        bool SaveIntuneContainer( IntuneContainer container, IDbContext dbContext );
        bool RescanAsset( int assetId );
        void Interrupt( string scanServer, IIntuneScanningTargetRepository intuneScanningTargetRepository, IDbContextFactory dbContextFactory );
    }
}

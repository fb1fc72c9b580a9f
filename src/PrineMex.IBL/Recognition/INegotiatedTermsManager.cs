/*
 * Contract for checking and setting negotiated terms, and for disabling device recognition on all
 * scan servers.
 */
using EntityFramework.Toolkit;

namespace PrineMex.IBL.Recognition
{
    public interface INegotiatedTermsManager
    {
        bool HasNegotiatedTerms( IDbContext dbContext );
        void UpdateNegotiatedTermsIfNotSet( IDbContext dbContext );
        void DisableDeviceRecognitionForAllScanServers( IDbContext dbContext );
    }
}

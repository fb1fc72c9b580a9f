/*
 * Scans a XenServer device with a key ring of credentials, and records the last attempt for an IP
 * address through a context.
 */
using Ralvorix.Scanning;
using PrineMex.Utilities.Credentials;
using EntityFramework.Toolkit;

namespace PrineMex.IBL {
    public interface ICitrixScanning {
        void ScanXenserver(IAsset myDevice, KeyRing credentials);

        void SetPoolLastTried(string ipAddress, IDbContext dbContext);
    }
}

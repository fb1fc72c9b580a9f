/*
 * Manages Citrix pools. GetOldPool finds an existing pool by host asset id, MAC or IP. SavePool
 * receives both the previous and the new pool together with the successful IP, server, service
 * version, a location provider and a guests-excluded flag. SetPoolLastTried and CannotCreatePool
 * record failed attempts. Every member takes the caller's context.
 */
using PrineMex.Domain.Citrix;
using PrineMex.IDL;
using System.Collections.Generic;
using EntityFramework.Toolkit;

namespace PrineMex.IBL.Citrix {
    public interface ICitrixManager {
        CitrixPool GetOldPool(string hostAssetId, string mac, string ip, IDbContext dbContext);

        void SavePool(CitrixPool oldPool, CitrixPool newPool, string successIp, string servername, string serviceVersion, ITsysIpLocations locationProvider, bool guestsExcluded, IDbContext dbContext);

        void SetPoolLastTried(string ipAddress, IDbContext dbContext);
        /// <summary>
        /// credentialFailures defaults to null, so callers with no credential failures can leave it
        /// out. The same holds for CannotCreatePool.
        /// </summary>
        void SetPoolLastTried(CitrixPool pool, IDbContext dbContext, List<string> credentialFailures = null);
        void CannotCreatePool(int assetId, IDbContext dbContext, List<string> credentialFailures = null);
    }
}

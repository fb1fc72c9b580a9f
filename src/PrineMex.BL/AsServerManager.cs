using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.IDL;
using EntityFramework.Toolkit;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL
{
    /// <summary>   Manager for asservers.  </summary>
    public class AsServerManager : IAsServerManager
    {
        private readonly IAsServerRepository _asServerRepository;

        public AsServerManager(IAsServerRepository asServerRepository)
        {
            // All server operations go through this repository, so a null one is rejected here
            // instead of failing on first use.
            _asServerRepository = asServerRepository ?? throw new ArgumentNullException(nameof(asServerRepository));
        }

        /// <summary>   Gets as servers.    </summary>
        ///
        /// <param name="dbContext">    Database context.</param>
        ///
        /// <returns>   The as servers.</returns>
        public IList<AsServer> GetAsServers(IDbContext dbContext)
        {
            return _asServerRepository.GetAll(dbContext);
        }

        /// <summary>   Disable check asset radar compatibility now.    </summary>
        ///
        /// <param name="serverName">   Name of the server. </param>
        /// <param name="dbContext">    Database context.   </param>
        public void DisableCheckAssetRadarCompatibilityNow(string serverName, IDbContext dbContext)
        {
            var myAsServer = _asServerRepository.GetAsServerByServerName(serverName, dbContext);
            
            // An unknown server name is ignored without logging; the flag stays as it is and
            // nothing is saved.
            if (myAsServer == null)
            {
                return;
            }
            
            // Clearing the flag and saving it together makes the compatibility check a one-shot
            // request that must be set again to run again.
            myAsServer.CheckAssetRadarCompatibilityNow = false;
            _asServerRepository.UpdateAndSave(myAsServer, dbContext);
        }
        
        /// <summary>   Disable install radar driver now.   </summary>
        ///
        /// <param name="serverName">   Name of the server. </param>
        /// <param name="dbContext">    Database context.   </param>
        public void DisableInstallRadarDriverNow(string serverName, IDbContext dbContext)
        {
            var myAsServer = _asServerRepository.GetAsServerByServerName(serverName, dbContext);
            
            if (myAsServer == null)
            {
                return;
            }
            
            // Same one-shot pattern as the compatibility flag: only this flag changes and the
            // server row is saved at once.
            myAsServer.InstallAssetRadarDriverNow = false;
            _asServerRepository.UpdateAndSave(myAsServer, dbContext);
        }

        /// <summary>   Updates the multiple configuration properties described by properties.    </summary>
        ///
        /// <param name="serverName">   Name of the server.     </param>
        /// <param name="properties">   The properties.         </param>
        /// <param name="dbContext">    Database context.       </param>
        public void UpdateMultipleConfigProperties(string serverName, Dictionary<string,object> properties, IDbContext dbContext)
        {
            var myAsServer = _asServerRepository.GetAsServerByServerName(serverName, dbContext);
            
            // Unlike the two disable methods, a missing server is logged as a warning here, so
            // misconfigured names show up in the log.
            if (myAsServer == null)
            {
                Logging.Warn($"{serverName} is not found in dbo.asServers");
                return;
            }
            // The repository applies the property map to the found server; which keys are accepted
            // is decided there, not here.
            _asServerRepository.UpdateMultipleConfigProperties(myAsServer, properties, dbContext);
        }

        /// <summary>   Gets as server by name.  </summary>
        ///
        /// <param name="serverName">   Name of the server. </param>
        /// <param name="dbContext">    Database context.   </param>
        ///
        /// <returns>   The as server by name.  </returns>
        public AsServer GetAsServerByName(string serverName, IDbContext dbContext)
        {
            // May return null when no server has this name; callers must check.
            return _asServerRepository.GetAsServerByServerName(serverName, dbContext);
        }
    }
}

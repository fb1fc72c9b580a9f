using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using System;

namespace PrineMex.IBL.Echo
{
    /// <summary>
    /// Disposable, so callers must dispose it once their relay work is done.
    /// </summary>
    public interface IEchoRelayConfigManager : IDisposable
    {
        EchoRelayConfig GetEchoRelayConfig( IDbContext dbContext );

        /// <summary>
        /// Saves the current relay configuration to the database, but keeps the latestRemoteConfiguration and Validated as is.
        /// </summary>
        /// <param name="relayKey">The relay key to identify this relay.</param>
        /// <param name="dbContext">The database context for saving changes.</param>
        void SyncConfigurationToRelay( Guid relayKey, IDbContext dbContext );

        /// <summary>
        /// The Request methods record an intent that ExecuteRelayRequests carries out later. Their
        /// bool result tells whether the request was accepted.
        /// </summary>
        bool RequestRelayValidation( IDbContext dbContext );

        bool RequestRelayOverride( IDbContext dbContext );

        void RequestDisableRelay( IDbContext dbContext );

        void ExecuteRelayRequests( IDbContext dbContext );


        /// <summary>
        /// A relay config is tied to one relay key and one scan server.
        /// </summary>
        void CreateEchoRelayConfig( Guid relayKey, AsServer asServer, IDbContext dbContext );

        void UpdateRelayConfig( EchoRelayConfig relayConfig, IDbContext dbContext );
    }

    public interface IEchoRelayConfigManagerFactory
    {
        IEchoRelayConfigManager Create( DatabaseCache.ITsysASServersCachedRow server, Utilities.Encryption.IPasswordEncoder credentialEncryption );
    }
}

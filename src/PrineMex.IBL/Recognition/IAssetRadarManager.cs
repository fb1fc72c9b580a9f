/*
 * Contract for prerequisites and silent pcap driver install, and for starting, stopping and
 * restarting listening. It also cleans up older devices, synchronizes devices and interfaces, and
 * adds an asset as a device.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Recognition;

namespace PrineMex.IBL.Recognition
{
    public interface IAssetRadarManager
    {
        AssetRadarPrerequisitesResult PerformPrerequisites();
        bool InstallPcapDriverSilently();
        void StartListening( int dnsRefreshIntervalIntMinutes );
        void StopListening();
        void RestartListening();
        void CleanOlderDevices( int numberOfDays, IDbContext context );
        void SynchronizeExistingDevices();
        bool IsAssetRadarEnabled();
        void SyncInterfaces( System.Data.IDbConnection starterSqLcon , bool firstRunWizardPassed );

        /// <summary>
        /// ipV6Address defaults to null, so callers may leave it out.
        /// </summary>
        void AddAssetAsAssetRadarDevice(Asset asset, IDbContext context, String ipV6Address = null );
    }
}

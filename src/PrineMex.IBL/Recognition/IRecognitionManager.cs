/*
 * Contract for sending queued items with a RecognitionConfiguration to an API asynchronously, and
 * for updating or adding device data by asset and capture protocol or by MAC address. It also
 * maintains device fingerprints and looks up a recognized device by MAC. GetRecognizedDevice is
 * the only member that takes no context, and SendToApiForRecognition lets the context default to
 * null.
 */
using EntityFramework.Toolkit;
using Ralvorix.Scanning;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Recognition;
using Ralvorix.PassiveScanning.Domain;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineMex.IBL.Recognition
{
    public interface IRecognitionManager
    {
        Task SendToApiForRecognition( IList< SystemRecognitionQueue > queueItems, RecognitionConfiguration config, IDbContext context = null );
        bool UpdateDeviceData( IAsset asset, CaptureProtocol captureProtocol, string newData, IDbContext context );
        /// <summary>
        /// This UpdateDeviceData overload and the AddDeviceData below share a parameter list, and
        /// both return a bool.
        /// </summary>
        bool UpdateDeviceData( CaptureDetailsData detailsData, string macAddress, IDbContext context );
        bool AddDeviceData( CaptureDetailsData detailsData, string macAddress, IDbContext context );

        void AddAssetAsFingerPrintIfNotExists( Asset asset, IDbContext context );
        void AddAssetsAsFingerPrintWithoutSave( IList< Asset > assets, IDbContext context );
        void AddAssetRadarDevicesAsFingerPrintWithoutSave( IList< AssetRadarDevice > assetRadarDevices , IDbContext context );
        IList< DeviceFingerPrint > FetchAllFingerPrints(IDbContext context);
        /// <summary>
        /// Overload of AddDeviceData that takes and returns a DeviceFingerPrint instead of
        /// returning a bool.
        /// </summary>
        DeviceFingerPrint AddDeviceData( DeviceFingerPrint print, IDbContext context );
        DeviceRecognition GetRecognizedDevice( string mac );
    }
}

using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.NetworkInformation;
using Ralvorix.Scanning;
using PrineMex;
using PrineMex.BL.Scanning.Network.Pings;
using PrineMex.Domain.Categorization.Devices.Categorize;
using PrineMex.Domain.Categorization.Devices.Server.Read.ReadHardware.ReadOs;
using PrineMex.Domain.Custom;
using PrineMex.Domain.Data.Asset;
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Enums;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Parse;
using PrineMex.Utilities.Server;
using ScanResult = PrineMex.IBL.Enums.ScanResult;

namespace PrineMex.IpScanning.Hardware
{
    public class FtpChecks
    {
        public FtpChecks()
        {

        }

        /// <summary>
        /// A device counts as a camera when its FTP greeting contains "camera" in any letter case,
        /// for example "IP Camera FTP Server".
        /// </summary>
        public static bool CheckCamera(IAsset asset)
        {
            if (!string.IsNullOrEmpty(asset.FtpHeader) && asset.FtpHeader.ToLowerInvariant().Contains("camera"))
            {
                asset.AssetType = AssetTypes.CctvCamera;

                // An existing model is kept; the greeting fills the model only when it is blank.
                if (string.IsNullOrWhiteSpace(asset.Model))
                {
                    asset.Model = asset.FtpHeader;
                }

                return true;
            }

            return false;
        }
    }
}

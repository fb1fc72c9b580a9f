/*
 * Classifies an asset as a CCTV camera when its FTP header contains "camera" in any letter case.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.NetworkInformation;
using Ralvorix.Scanning;
using PrineMex;
using PrineMex.Domain.Enums;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;

namespace PrineMex.IpScanning.Hardware
{
    public class FtpChecks
    {
        public FtpChecks()
        {

        }

        /// <summary>
        /// Returns true only on a match. The header becomes the model only when no model is set, so
        /// an existing model is kept. A null or empty header returns false and leaves the asset
        /// unchanged.
        /// </summary>
        public static bool CheckCamera(IAsset asset)
        {
            if (!string.IsNullOrEmpty(asset.FtpHeader) && asset.FtpHeader.ToLowerInvariant().Contains("camera"))
            {
                asset.AssetType = AssetTypes.CctvCamera;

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

using System;
using System.Data;
using System.Runtime.InteropServices;
using PrineMex.BaseClasses;
using PrineMex.Interfaces;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Logging;

namespace PrineMex
{
    /// <summary>
    /// What a scan section does when reading from the asset fails: the failure is logged and stored as an
    /// error of the asset, named after the section.
    /// </summary>
    public class ScanningBase : IScanningBase
    {
        private const int RpcServerUnavailable = unchecked((int)0x800706BA);

        public void HandleConnectionError(Exception ex, Asset myAsset, string section, IDbConnection sqlConnection)
        {
            Logging.LogSection(LogSection.Scanning, LogLevel.Error, myAsset, ex, section + ": " + ex.Message);

            var errorType = ex is COMException com && com.ErrorCode == RpcServerUnavailable ? AssetErrorType._2_RPC_Connection_Failed : AssetErrorType.ConnectionError;
            DbLogging.LogAssetError(errorType, myAsset.AssetIdNumeric, section + ": " + Logging.UnQuote(ex.Message), sqlConnection, section);
        }
    }
}

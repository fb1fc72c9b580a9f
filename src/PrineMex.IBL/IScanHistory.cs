/*
 * Logs a scan to history over a raw connection. One overload takes an asset; the other takes an
 * id, scan method, description and the database's current date and time.
 */
using Ralvorix.Scanning;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using System;
using System.Data;

namespace PrineMex.IBL {
    public interface IScanHistory {
        void LogScan(IAsset asset, IDbConnection conn);
        void LogScan(int assetId, ScanMethod scanMethod, string scanMethodDescription, DateTime currentDbDateTime, IDbConnection conn);
    }
}

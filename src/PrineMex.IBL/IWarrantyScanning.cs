/*
 * Starts warranty scanning, and adds an asset to it when needed over a raw connection.
 */
using System.Data;
using Ralvorix.Scanning;

namespace PrineMex.IBL {
    public interface IWarrantyScanning {
        void StartScanning();

        void AddAssetIfNeeded(IAsset asset, IDbConnection sqlConn);
    }
}

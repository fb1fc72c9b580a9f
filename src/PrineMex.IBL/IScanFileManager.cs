/*
 * ProcessScans handles scans for a relay key, with a flag for being above the asset limit.
 * HandleScanFile takes a list of scans. Both pass each scan to a saveScan callback that receives
 * bytes, a Guid and a DateTime and returns a bool.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;

namespace PrineMex.IBL {
    public interface IScanFileManager {
        void ProcessScans(Guid relayKey, bool aboveAssetLimit, Func<byte[], Guid, DateTime, bool> saveScan);
        void HandleScanFile(List<AssetScan> scans, Func<byte[], Guid, DateTime, bool> saveScan);
    }
}

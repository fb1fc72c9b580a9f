/*
 * Contract for scanning Hyper-V logs of a host asset with a list of credentials and for saving a
 * result against a host asset id. It also prunes stored logs: all of them, those older than a
 * number of days, those for a set of asset ids, or those for one guest id. Scan and save both take
 * the same scan start time.
 */
using EntityFramework.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using System;
using System.Collections.Generic;

namespace PrineMex.IBL.HyperV
{
    public interface IHyperVLogManager
    {
        void ScanHyperVLogs( List< SystemCredential > credentials, Asset hyperVHostAsset, DateTime startCurrentHyperVLogsScan, EntityFramework.Toolkit.IDbContext dbContext );
        void SaveHyperVLogsOfAsset(HyperVLogScanResult hyperVLogs, int hyperVHostAssetId, DateTime startCurrentHyperVLogsScan, IDbContext context);

        void RemoveAllAndSave(IDbContext context);
        void RemoveOlderThanAndSave(int numberOfDays, IDbContext context);
        void RemoveAndCleanupHyperVLogForAssetIds(List< int > assetIds, IDbContext context);
        void CleanupHyperVLogForHyperVGuestId(int hyperVGuestId, IDbContext context);

        bool AssetIsHyperVLogScannable(Asset asset, IDbContext dbContext);
    }
}

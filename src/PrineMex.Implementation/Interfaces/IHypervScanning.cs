/*
 * Scans Hyper-V for an asset and updates the host from guest VM info; the scan start time is
 * nullable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PrineMex.BaseClasses;
using PrineMex.Domain.HyperV;

namespace PrineMex.Interfaces
{
    public interface IHypervScanning
    {
        bool ScanHyperV(Asset myAsset, IDbConnection connection);

        void UpdateAsset(Asset hostAsset, IDbConnection connection, List<HyperVVmInfo> hypervGuestVmsInfo, DateTime? startCurrentHyperScan);
    }
}

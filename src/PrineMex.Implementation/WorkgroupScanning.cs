using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using PrineMex.BL;
using PrineMex.Helper;
using PrineMex.Interfaces;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Helpers;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using PrineMex.Win32;
using Asset = PrineMex.BaseClasses.Asset;

namespace PrineMex
{
    /// <summary>
    /// Scans the workgroups assigned to this scan server: each workgroup that is asked to be scanned now,
    /// was never scanned, or was last scanned more than WorkgroupScanIntervalHours (24) ago has the
    /// computers the browser service lists for it put in the computer queue.
    /// </summary>
    public class WorkgroupScanning : IWorkgroupScanning
    {
        private readonly IScanConfig scanConfig;
        private readonly IScanProgressManager scanProgressManager;
        private readonly IDB db;
        private readonly IDateTimeService dateTimeService;
        private readonly double intervalHours = Settings.Read("WorkgroupScanIntervalHours", 24d);

        public WorkgroupScanning(IScanConfig scanConfig, IScanProgressManager scanProgressManager, IDB db, IDateTimeService dateTimeService)
        {
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            this.scanProgressManager = scanProgressManager ?? throw new ArgumentNullException(nameof(scanProgressManager));
            this.db = db ?? throw new ArgumentNullException(nameof(db));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public void WorkgroupScan()
        {
            using (var connection = db.NewDbConnection())
            {
                db.OpenConn(connection);
                scanConfig.TsysAsWorkgroups.Update(connection);
                var now = dateTimeService.GetDatabaseDateTime();
                foreach (var workgroup in scanConfig.TsysAsWorkgroups.GetData())
                {
                    if (!workgroup.ScanNow && workgroup.LastScanned.HasValue && workgroup.LastScanned.Value.AddHours(intervalHours) > now)
                        continue;

                    Logging.LogSection(LogSection.Scanning, LogLevel.Debug, "Scanning workgroup " + workgroup.ID);
                    foreach (var computer in ListComputers(workgroup.ID))
                    {
                        var asset = new Asset
                        {
                            AssetName = computer.Left(15),
                            Domain = workgroup.ID,
                            AssetType = AssetTypes.SEEDLIST,
                            LoggedOn = now,
                            ScanMethod = ScanMethod.Workgroup
                        };
                        asset.AssetUnique = asset.Domain + "\\" + asset.AssetName + "\\" + scanConfig.SiteId;
                        asset.ScanMethodDescription = asset.Domain + "\\" + asset.AssetName;
                        scanProgressManager.AddComputerToQueue(asset);
                    }

                    db.ExecuteNonQuery(connection, "UPDATE tsysASWorkgroups SET scanNow = 0, dateLastScanned = @now WHERE server = @server AND workgroup = @workgroup",
                        db.NewDBParameter("@now", now), db.NewDBParameter("@server", scanConfig.ThisServer), db.NewDBParameter("@workgroup", workgroup.ID));
                }
            }
        }

        /// <summary>
        /// The workstations and servers the browser service lists for the workgroup (NetServerEnum, level 101).
        /// </summary>
        private static List<string> ListComputers(string workgroup)
        {
            var computers = new List<string>();
            var buffer = IntPtr.Zero;
            try
            {
                int read = 0, total = 0;
                var result = Winapi.NetServerEnum(null, 101, out buffer, -1, ref read, ref total,
                    Winapi.SV_101_TYPES.SV_TYPE_WORKSTATION | Winapi.SV_101_TYPES.SV_TYPE_SERVER, workgroup, IntPtr.Zero);
                if (result != Winapi.ErrorSuccess)
                {
                    Logging.LogSection(LogSection.Scanning, LogLevel.Warn, $"Listing the computers of workgroup {workgroup} failed with error {result}");
                    return computers;
                }

                var size = Marshal.SizeOf(typeof(Winapi.SERVER_INFO_101));
                for (var i = 0; i < read; i++)
                {
                    var info = (Winapi.SERVER_INFO_101)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(Winapi.SERVER_INFO_101));
                    if (!string.IsNullOrEmpty(info.Name))
                        computers.Add(info.Name);
                }
            }
            finally
            {
                if (buffer != IntPtr.Zero)
                    Winapi.NetApiBufferFree(buffer);
            }
            return computers;
        }
    }
}

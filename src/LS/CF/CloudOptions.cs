using System.Collections.Generic;
using LS.Controllers;
using LS.DAL;
using LS.Enums.Cloud;
using LS.Models;

namespace LS.CF
{
    /// <summary>
    /// What the cloud link pages need before linking: the scanning servers, whether the
    /// database is a SQL Server one, and the prerequisite checks to run.
    /// </summary>
    public static class CloudOptions
    {
        public static void LoadActions(ref List<ScanServer> scanServers, ref bool isSqlServer, ref List<PrerequisiteObject> prerequisitesList)
        {
            scanServers = new ScanServerController(new ScanServerRepository()).GetScanServers(0, 0);
            // The console reaches its database through SqlClient only, so it is a SQL Server one.
            isSqlServer = true;
            prerequisitesList = ItAssetDataPlatformPrerequisite.All;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using LS.Controllers;
using LS.DAL;
using LS.Models;

namespace LS.WS
{
    /// <summary>
    /// The automatic update tables of the server options page: the servers, the updates ready
    /// to install, the installation history and the state of the fetcher server (the server
    /// that checks for and downloads updates).
    /// </summary>
    public static class AutoUpdateData
    {
        public static void Load(ref List<ScanServer> servers, ref List<AutoUpdate> availableUpdates, ref List<AutoUpdateHistory> autoUpdateHistory,
            ref bool disableTriggerCheckUpdatesButton, ref bool disableTriggerAutoUpdateButton, ref bool fetcherServerDown, ref string fetcherServerName,
            ref bool checkCriticalUpdates, ref bool checkNonCriticalUpdates, ref string lastTimeCheckedForUpdates, ref string autoUpdateFeedbackMessage,
            ref bool fetchingUpdates)
        {
            servers = new ScanServerController(new ScanServerRepository()).GetScanServers(0, 0);
            var repository = new AutoUpdateRepository();
            availableUpdates = ModelLoader.Load<AutoUpdate>(repository.GetAvailableUpdates());
            autoUpdateHistory = ModelLoader.Load<AutoUpdateHistory>(repository.GetHistory());

            ScanServer fetcher = servers.FirstOrDefault(s => s.IsAutoUpdateFetcher);
            if (fetcher == null)
            {
                fetcherServerName = "";
                fetcherServerDown = true;
                disableTriggerCheckUpdatesButton = true;
                disableTriggerAutoUpdateButton = true;
                return;
            }
            DateTime now = DB.GetDBDate();
            fetcherServerName = fetcher.ServerName;
            fetcherServerDown = !fetcher.IsOnline(now.ToLocalTime()) && !fetcher.IsOnline(now);
            // The server's AutoUpdateType: 0 off, 1 critical updates, 2 all updates.
            checkCriticalUpdates = fetcher.AutoUpdateType >= 1;
            checkNonCriticalUpdates = fetcher.AutoUpdateType >= 2;
            fetchingUpdates = fetcher.IsFetcherCheckingForUpdates || fetcher.IsCheckForUpdatesTriggeredByUser;
            lastTimeCheckedForUpdates = fetcher.LastTimeCheckedForUpdates == null ? "" : fetcher.LastTimeCheckedForUpdates.Value.ToString(User.Current().DateFormat + " HH:mm");
            autoUpdateFeedbackMessage = fetcher.AutoUpdateFeedbackMessage ?? "";
            disableTriggerCheckUpdatesButton = fetcherServerDown || fetchingUpdates;
            disableTriggerAutoUpdateButton = fetcherServerDown || availableUpdates.Count == 0 || servers.Any(s => s.IsAutoUpdateInstalling || s.IsAutoUpdateTriggeredByUser);
        }
    }
}

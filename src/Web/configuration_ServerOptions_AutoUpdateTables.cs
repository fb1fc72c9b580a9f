/*
 * Page that checks the Configure_Server_Options permission on load and then fills its public
 * fields with server, available-update and update-history lists, plus button, fetcher and status
 * values, through one call to LS.WS.AutoUpdateData.Load that takes every field by reference.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models;

public partial class configuration_ServerOptions_AutoUpdateTables : System.Web.UI.Page
{
    /// <summary>
    /// The three lists start empty rather than null, and Load may fill or replace them through its
    /// ref parameters.
    /// </summary>
    public List<ScanServer> Servers = new List<ScanServer>();
    public List<AutoUpdate> AvailableUpdates = new List<LS.Models.AutoUpdate>();
    public List<AutoUpdateHistory> AutoUpdateHistory = new List<LS.Models.AutoUpdateHistory>();
    public bool DisableTriggerCheckUpdatesButton;
    public bool DisableTriggerAutoUpdateButton;
    public bool FetcherServerDown;
    public string FetcherServerName;
    public bool CheckCriticalUpdates;
    public bool CheckNonCriticalUpdates;
    public string LastTimeCheckedForUpdates;
    public string AutoUpdateFeedbackMessage;
    public bool FetchingUpdates;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before the load, so no update data is fetched first.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configure_Server_Options);
        LS.WS.AutoUpdateData.Load(ref Servers, ref AvailableUpdates, ref AutoUpdateHistory, ref DisableTriggerCheckUpdatesButton, ref DisableTriggerAutoUpdateButton, ref FetcherServerDown, ref FetcherServerName, ref CheckCriticalUpdates, ref CheckNonCriticalUpdates, ref LastTimeCheckedForUpdates, ref AutoUpdateFeedbackMessage, ref FetchingUpdates);
    }
}

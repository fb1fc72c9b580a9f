/*
 * Page that checks the Configure_Server_Options permission, then has
 * LS.CF.ServerOptionsActions.Load fill its public fields by reference.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models;

public partial class configuration_ServerOptions_ServerOptionsActions : LS.NoViewStatePage
{
    /// <summary>
    /// Fetchers has no initializer, so it stays null unless Load assigns it.
    /// </summary>
    public List<ScanServer> Fetchers;
    public string Action;
    public int ScanServerCount;
    public string CurrentServerName;
    public string Version;
    public string PeriodStart;
    public string PeriodEnd;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configure_Server_Options);
        // Strings and ScanServerCount keep their defaults, null and 0, unless Load sets them.
        LS.CF.ServerOptionsActions.Load(ref Fetchers, ref Action, ref ScanServerCount, ref CurrentServerName, ref Version, ref PeriodStart, ref PeriodEnd);
    }
}

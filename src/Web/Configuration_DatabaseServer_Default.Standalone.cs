/*
 * ASP.NET Web Forms code-behind for a database-server configuration page. Page_Load first checks
 * that the current user has the Configuration permission and redirects if not. It then has
 * CF.DatabaseServer.Load fill the page's public fields through ref arguments. Last, it reads a
 * feature toggle that decides whether the auto-update section is shown.
 */
using LS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;

using LS.Enums;
using LS.Models;

public class Configuration_DatabaseServer_Default : LS.NoViewStatePage
{
    /// <summary>
    /// Most options come as a CheckBox plus a TextBox whose name ends in Days, such as NACOMP with
    /// NACOMPDAYS.
    /// </summary>
    protected CheckBox SADDCOMP;
    protected CheckBox SADDUSER;
    protected CheckBox ScanLastLogon;
    protected CheckBox MAKEACTIVE;
    protected CheckBox NACOMP;
    protected TextBox NACOMPDAYS;
    protected CheckBox DELCOMP;
    protected TextBox DELCOMPDAYS;
    protected CheckBox NonActiveAssetRadarComp;
    protected TextBox NonActiveAssetRadarCompDays;
    protected CheckBox DelAssetRadarComp;
    protected TextBox DelAssetRadarDays;
    protected CheckBox NonActiveAssetRadarCompUnknownOnly;
    protected TextBox NonActiveAssetRadarCompUnknownOnlyDays;
    protected CheckBox DelAssetRadarCompUnknownOnly;
    protected TextBox DelAssetRadarCompUnknownOnlyDays;
    protected CheckBox RMADCOMP;
    protected CheckBox NAADCOMP;
    protected CheckBox RMDICOMP;
    protected CheckBox NADICOMP;
    protected CheckBox REFRADCOMP;
    protected CheckBox DELSCCMCOMP;
    protected TextBox DELSCCMCOMPDAYS;
    protected CheckBox RMADUSER;
    protected CheckBox RMDIUSER;
    protected CheckBox REFRADUSERS;
    protected CheckBox DELHIST;
    protected TextBox DELHISTDAYS;
    protected TextBox DELEVENTDAYS;
    protected TextBox DELSYSLOGDAYS;
    protected TextBox DELLOGONINFO;
    protected TextBox DELUptimeDays;
    protected TextBox DELDEPLOYMENTLOGDAYS;
    protected TextBox delconfigurationlogdays;
    protected TextBox delloginlogdays;
    protected TextBox delPerformanceCounterDays;
    protected TextBox delWindowsClusterLogsDays;
    protected TextBox delHyperVLogsDays;
    protected TextBox DelAssetRadarLogDays;
    protected CheckBox KEEPSCANLOGS;
    protected CheckBox DELETESCANLOGS;
    protected TextBox KEEPSCANLOGSDAYS;
    protected CheckBox enableProxy;
    protected TextBox proxyName;
    protected TextBox proxyPort;
    protected TextBox ProxyTimeout;
    protected CheckBox enableProxyAuth;
    protected TextBox proxyLogin;
    protected TextBox proxyPassword;
    /// <summary>
    /// Unlike the other proxy fields, this is a Literal, so it renders text but takes no user
    /// input.
    /// </summary>
    protected Literal proxyhash;
    protected TextBox proxyDomain;
    protected CheckBox enableWarrantyScanning;
    protected CheckBox chkscanevwarning;
    protected CheckBox chkscanevinformation;
    protected CheckBox chkscanevsuccess;
    protected CheckBox chkscanevfailure;
    protected CheckBox chkinstallcriticalupdates;
    protected CheckBox chkinstallnoncriticalupdates;
    protected TextBox Listenport;
    protected TextBox ConcurrentThreads;
    protected TextBox IPscanThreads;
    protected TextBox MaxDeploymentThreads;
    protected CheckBox UseFileEncryption;
    protected CheckBox renamedComputerDetection;
    protected CheckBox fallbackScanning;

    /// <summary>
    /// Hides the base Profile with a typed view, so that code can use DefaultProfile members
    /// directly; the cast throws InvalidCastException if the context profile is of another type.
    /// </summary>
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// Hides the base ApplicationInstance in the same way, casting it to ASP.global_asax.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

	
    #region properties

    /// <summary>
    /// Public fields that start at their defaults (null or false) on each request until Page_Load
    /// passes them by ref to the loader.
    /// </summary>
    public string ServerName;
    public string Fetcher;
    public bool ServerDown;

    public bool AreAutoUpdatesEnabled;
    public string AutoUpdateMaintenancePeriod;

    /// <summary>
    /// Stays null unless the loader assigns it.
    /// </summary>
    public List<ScanServer> Servers;

    public bool ShowAutoUpdateSection;

    #endregion properties

    /// <summary>
    /// The permission check comes first, so an unauthorized request is redirected before any server
    /// data is loaded.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Permissions check
        LS.User.Current().CheckRoleRedirect(Permission.Configuration);

        // Passing the fields by ref lets the loader assign all six values in one call instead of
        // returning them.
        CF.DatabaseServer.Load(ref this.ServerName, ref this.Servers, ref this.Fetcher, ref this.ServerDown, ref this.AreAutoUpdatesEnabled, ref this.AutoUpdateMaintenancePeriod);

        // The toggle is read on every request, so a change to it takes effect on the next page
        // load.
        this.ShowAutoUpdateSection = LS.Utility.FeatureTogglesProvider.IsAutoUpdateEnabled;
    }
}

/*
 * A master page that puts every content page it wraps behind sign-in and a helpdesk view
 * permission, then loads shared page state. Page_PreInit and Page_Init each send anonymous
 * visitors to the login page after recording the requested URL as the return target, unless the
 * session holds a web user flagged for custom authentication. Page_Init then redirects users who
 * lack the permission. Finally it passes every public field by reference to MainMaster.Init, so
 * those fields hold whatever that call assigns for the rest of the request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using LS.WS;
using LS.Enums;
using LS.WS.Exclude;
using LS.Models.Helpdesk;
using LS.Models.Office365;
using LS.Models.Exchange;

public class main : System.Web.UI.MasterPage
{
    #region variables
    public bool Updatecheck;
    public bool browsercheck;
    public DataTable dsTabs;
    public DataTable dsassetgroups;
    public DataTable dsdevices;
    public DataTable dsdomains;
    /// <summary>
    /// Starts as an empty dictionary, so it is non-null even if the init call leaves it unassigned;
    /// fields without initializers start as null, false or zero.
    /// </summary>
    public Dictionary<int, HDShortcut> hdshortcuts = new Dictionary<int, HDShortcut>();

    public string webversion;
    public List<Dictionary<string, string>> serviceversions;
    public DataTable dsstates;
    public DataTable dsreports;
    public bool kbenabled;
    public string banner;
    public DataTable dsassetgroupsDynamic;
    public DataTable ScanServers;
    public DataTable dsiplocation;

    public List<Office365Organization> Office365Organizations = new List<Office365Organization>();
    public List<ExchangeServer> ExchangeServers = new List<ExchangeServer>();

    public System.Collections.Specialized.OrderedDictionary lasttickets;
    public int[] reportamounts;

    public DataTable hdSettings;
    public JsHelpdeskCache hdcache;

    public bool showrolechanges;
    public int assetCount;

    public bool sendData;
    public bool IISServer;
    public bool SQLServer;

    public LS.License license;
    public string OS;
    public string DotNetVersion;

    public bool ShowLicenseWarning;
    public string FeatureWarningQuerystring;

    public DataTable DsCloudConfig;
    public bool HasNotifications;

    protected System.Web.UI.HtmlControls.HtmlMeta master_xuaCompatibleMeta;
    protected ContentPlaceHolder HeadContent;
    protected System.Web.UI.HtmlControls.HtmlHead master_Head;
    protected ContentPlaceHolder MainContent;
    protected System.Web.UI.HtmlControls.HtmlForm serverform;
    #endregion
    #region events
    protected void Page_Init(object sender, EventArgs e)
    {
        var context = HttpContext.Current;
        if (!context.User.Identity.IsAuthenticated)
        {
            // A session web user with custom authentication counts as signed in even without a
            // forms identity; a missing session user, or one without that flag, leads to the login
            // redirect.
            if (Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                HelpdeskActions.SetLoginReturn(context.Request.Url.AbsoluteUri);

                // Response.Redirect ends the request by default, so nothing below runs for a
                // redirected visitor.
                HttpContext.Current.Response.Redirect(LS.General.PathPrefix() + "login.aspx");
            }
        }

        if (!LS.User.Current().IsInRole(Permission.ViewHelpdeskNew))
        {
            // Users without the permission are sent to the helpdesk path, not to the login page.
            Response.Redirect(LS.General.PathPrefix() + "helpdesk");
        }

        Server.ScriptTimeout = 600; //timeout after 10 minutes
        // Arguments are matched by position, and many share a type, so the order must follow
        // MainMaster.Init's parameter list exactly; a new field has to be added in its matching
        // position.
        MainMaster.Init(sender, e, ref dsTabs, ref dsdomains,
                          ref dsdevices, ref dsassetgroups, ref browsercheck, ref Updatecheck, ref webversion, ref serviceversions, ref dsstates, ref dsreports, ref kbenabled, ref banner, ref dsassetgroupsDynamic, ref ScanServers, ref lasttickets, ref reportamounts, ref hdshortcuts, ref hdSettings, ref hdcache, ref showrolechanges, ref dsiplocation, ref assetCount, ref sendData, ref IISServer, ref SQLServer, ref OS, ref DotNetVersion, ref license, ref ShowLicenseWarning, ref FeatureWarningQuerystring, ref Office365Organizations, ref ExchangeServers, ref DsCloudConfig, ref HasNotifications);
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        var context = HttpContext.Current;
        if (!HttpContext.Current.User.Identity.IsAuthenticated)
        {
            if (Session["Webuser"] == null || !LS.User.Current().CustomAuth)
            {
                HelpdeskActions.SetLoginReturn(context.Request.Url.AbsoluteUri);

                context.Response.Redirect(LS.General.PathPrefix() + "login.aspx");
            }
        }
        // Applies the same permission requirement through the current user's own redirect helper.
        LS.User.Current().CheckRoleRedirect(Permission.ViewHelpdeskNew);
    }
    #endregion
}

/*
 * Code-behind for the custom OID scanning actions page. On each load it checks the current user's
 * advanced-scanning permission. It then passes the request context and postback flag to a shared
 * actions object, which fills the page's public fields by reference.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using LS;
using LS.Models.Oid;

public partial class configuration_CustomOidScanning_CustomOidScanningActions : System.Web.UI.Page
{
    public string ApiKey = "123456";

    protected HtmlForm frmEditCustomOidScanningTarget;

    protected HtmlForm FormImportExportOIDs;

    protected HtmlForm selectoidtargetFrm;

    public List<string> DsManufacturers;

    public List<string> DsModels;

    public List<OIDTargetType> Types;

    public OIDTarget Target;

    public List<OIDTarget> ImportExportTargets;

    public string ImportOidError;

    public List<LS.Models.WidgetBuilder.DisplayPrintItem> MibNodesUpload;

    public bool MibShowInaccessible;
    public List<OidObject> OidObjects = new List<OidObject>();

    public LS.License License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);

    /// <summary>
    /// Any setting value other than "1", including a missing key, selects the production search
    /// endpoint.
    /// </summary>
    public string ApiUrl = System.Configuration.ConfigurationManager.AppSettings["MibParserACC"] == "1" ?
        "https://mibapi-acc.example/v1/mibservice/search" :
        "https://mibapi-prd.example/v1/mibservice/search";

    protected void Page_Load(object sender, EventArgs e)
    {
        User user = LS.User.Current();
        // The check runs before any loading, so the fields are filled only after this call
        // returns.
        user.CheckRoleRedirect(LS.Enums.Permission.ConfigureAdvancedScanning);

        var customOidScanningActions = new LS.CF.CustomOidScanningActions();

        // Load writes results into these fields through ref. OidObjects starts as an empty list,
        // so it stays non-null if Load leaves it unchanged.
        customOidScanningActions.Load(HttpContext.Current,
            IsPostBack,
            ref DsManufacturers,
            ref DsModels,
            ref Types,
            ref Target,
            ref ImportExportTargets,
            ref ImportOidError,
            ref MibNodesUpload,
            ref OidObjects,
            ref MibShowInaccessible);
    }
}

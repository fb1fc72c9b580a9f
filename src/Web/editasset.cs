/*
 * Prepares the data for the asset edit page: Page_Load checks the AssetManagement permission, then
 * passes the group, state, asset type, scan server, manufacturer and model collections and the
 * asset id to LS.WS.EditAsset.Load by reference, so that call can fill or replace them. Each
 * collection starts as an empty, non-null instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Xsl;
using ASP;
using LS;
using LS.Old;
using LS.WS;

public class editasset : LS.NoViewStatePage, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
{
    protected DefaultProfile Profile { get { return (DefaultProfile)Context.Profile; } }
    protected global_asax ApplicationInstance { get { return (global_asax)Context.ApplicationInstance; } }
    /// <summary>
    /// Hides the base Master with a version cast to asset_master; the cast throws
    /// InvalidCastException for any other master page type.
    /// </summary>
    public new asset_master Master
    {
        get { return (ASP.asset_master)base.Master; }
    }

    public DataTable DsAllGroups = new DataTable();
    public DataTable DsAssetTypes = new DataTable();

    public int Tel;
    public DataTable DsGroups = new DataTable();
    public DataTable DsStatelist = new DataTable();
    public DataTable DsScanservers = new DataTable();
    public List<string> DsManufacturers = new List<string>();
    public List<string> DsModels = new List<string>();
    public int asid;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Checked before any of the collections are loaded.
        LS.User.Current().CheckRoleRedirect(Enums.Permission.AssetManagement);

        LS.WS.EditAsset.Load(sender, e, ref DsGroups, ref DsStatelist, ref DsAllGroups, ref DsAssetTypes, ref DsScanservers, ref asid, ref DsManufacturers, ref DsModels);

    }
}

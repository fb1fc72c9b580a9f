/*
 * Serves the assets page. After the current user passes the basic-access role check, one call
 * fills the custom-type, state, asset-type and scan-server tables, the flags and the
 * licensed-asset count by reference. The license object is then read from the cache.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers;
using LS.WS;
using Enums = LS.Enums; // this file is compiled from its CodeFile at run time, without the Web project's global usings

public partial class Assets : LS.NoViewStatePage
{
    /// <summary>
    /// Each table starts as an empty instance, so it is non-null before the Load call assigns or
    /// fills it.
    /// </summary>
    public DataTable CustomTypesTable = new DataTable(), states = new DataTable(), assettypes = new DataTable(), scanservers = new DataTable();
    public bool showMassEditInfo, multipleScanservers, containsSccmScans;
    public int licensedAssets;
    public License license;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.BasicAccess);
        LS.WS.Assets.Load(ref CustomTypesTable, ref states, ref showMassEditInfo, ref multipleScanservers, ref assettypes, ref scanservers, ref licensedAssets, ref containsSccmScans);
        license = (License)CacheController.GetFromCache(Enums.CacheItem.License);
    }
}

/*
 * Code-behind for a configuration page. On load it checks the current user's ManageAssets
 * permission, then has LS.CF.Default.Load fill every public field except license through ref
 * arguments.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Enums;

public partial class Configuration_Default : LS.NoViewStatePage
{
    public LS.Enums.LicenseType LicenseEdition;
    public LS.LicenseStatus LicenseStatus;
    public string Validuntil;
    public DataTable Dsservices;
    public string Serviceversion;
    public bool Updates;
    public string Webversion;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before any data loading, so Load is reached only after CheckRoleRedirect returns
        // for this user.
        LS.User.Current().CheckRoleRedirect(Permission.ManageAssets);
        // Arguments must follow Load's parameter order, since several share a type (string,
        // DataTable, bool) and a swap would still compile.
        LS.CF.Default.Load(ref Dsservices, ref LicenseEdition, ref LicenseStatus, ref Serviceversion, ref Validuntil, ref Webversion, ref Updates, ref agentlicenses, ref standardlicense, ref standardused, ref apikeys, ref activeagents, ref agenttrial, ref agenttrialvalidto, ref trialleft);
    }
    /// <summary>
    /// Set when the page object is constructed, before Page_Load runs; a null cache result stays
    /// null through the cast.
    /// </summary>
    public LS.License license = (LS.License)CacheController.GetFromCache(CacheItem.LicenseInfo);
    public DataTable agentlicenses;
    public DataTable standardlicense;
    public DataTable apikeys;
    public bool standardused;
    public int activeagents;
    public bool agenttrial;
    public string agenttrialvalidto;
    public int trialleft;
}

/*
 * Checks the deploy permission, then passes all four public fields by reference to one shared
 * loader, so IP-range locations, package share, settings and hasherror come from it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using LS;
using LS.Enums;

public partial class deployment_PackageShares : LS.NoViewStatePage {

    public DataTable IprangeLocations;
    public DataRow PackageShare;
    public DataRow Settings;

    public bool hasherror;

    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ModPackagesDeploy);

        LS.CF.PackageShares.Load(ref this.IprangeLocations, ref this.PackageShare, ref this.Settings, ref this.hasherror);
    }
}

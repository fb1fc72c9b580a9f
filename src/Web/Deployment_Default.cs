/*
 * Checks the deploy permission, then loads the package that sorts first by name into a public
 * field, next to a license read from the cache.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;
using System.Data;
using LS.Enums;
using LS.Controllers;

public partial class Deployment_Default : LS.NoViewStatePage {
    
    public DataRow firstPackage;
    public License license = (License)CacheController.GetFromCache(CacheItem.License);

    protected void Page_Load(object sender, EventArgs e) {
        LS.User.Current().CheckRoleRedirect(Permission.ModPackagesDeploy);

        DataTable firstTable = DB.ExecuteDataset("SELECT TOP 1 * FROM tsysPackages ORDER BY PackageName");
        // With no packages, firstPackage stays null.
        if (firstTable.Rows.Count != 0)
            firstPackage = firstTable.Rows[0];
    }
}

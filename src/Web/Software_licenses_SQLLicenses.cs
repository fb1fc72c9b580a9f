/*
 * Loads SQL licence rows into a public table once the current user passes the license-management
 * role check.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using LS;


public partial class Software_licenses_SQLLicenses : LS.NoViewStatePage
{
    public DataTable TblSQLLicenses;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User u = LS.User.Current();
        u.CheckRoleRedirect(LS.Enums.Permission.LicenseManagement);
  

        // Passed by ref so the loader can assign the field, which is still null at this point.
        LS.CF.LicenseTracking.LoadSQLLicences(ref TblSQLLicenses);

    }
}

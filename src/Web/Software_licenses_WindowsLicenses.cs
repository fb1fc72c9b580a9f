/*
 * Loads Windows licence rows into a public table once the current user passes the
 * license-management role check.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Software_licenses_WindowsLicenses : LS.NoViewStatePage
{
    public DataTable Tbloslicenses;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User u = LS.User.Current();
        u.CheckRoleRedirect(LS.Enums.Permission.LicenseManagement);
        // Runs only after the role check returns; the ref argument lets the loader assign the
        // field directly.
        LS.CF.LicenseTracking.LoadWindowsLicences(ref Tbloslicenses);
    }
}

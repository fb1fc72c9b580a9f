/*
 * On load, checks the viewsoftware permission, then fills the public TblSQLLicenses table through
 * CF.LicenseTracking.LoadSqlLicences.
 */
using System;
using LS;
using System.Data;

public partial class Software_licenses_SQLLicenses : NoViewStatePage
{

    public DataTable TblSQLLicenses;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(LS.Enums.Permission.viewsoftware);
        // Passed by ref, so the loader can assign a new table to the field itself.
        CF.LicenseTracking.LoadSqlLicences(ref TblSQLLicenses);
    }
}

/*
 * On load, checks the viewsoftware permission before filling TblLicenses through
 * CF.LicenseTracking.LoadSoftwareLicences.
 */
using System;
using LS;
using System.Data;

    public partial class Software_licenses_SoftwareLicenses : LS.NoViewStatePage
    {
        public DataTable TblLicenses;
        protected void Page_Load(object sender, EventArgs e)
        {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.viewsoftware);
            // The field is null until this call, and the ref argument lets the loader assign it.
            CF.LicenseTracking.LoadSoftwareLicences( ref TblLicenses);
        }
    }

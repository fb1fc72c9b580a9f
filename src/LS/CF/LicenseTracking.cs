using System.Data;

namespace LS.CF
{
    /// <summary>
    /// The licences entered for license tracking: operating system licences (tblOSLicenses),
    /// SQL Server licences (tblSQLLicenses) and software licences (tblLicenses), the tables the
    /// pages' configuration tables edit.
    /// </summary>
    public static class LicenseTracking
    {
        public static void LoadWindowsLicences(ref DataTable licences)
        {
            licences = DB.ExecuteDataset("SELECT OS, OSLicenseidID FROM tblOSLicenses ORDER BY OS");
        }

        public static void LoadSQLLicences(ref DataTable licences)
        {
            licences = DB.ExecuteDataset("SELECT Name, LicenseID FROM tblSQLLicenses ORDER BY Name");
        }

        public static void LoadSoftwareLicences(ref DataTable licences)
        {
            licences = DB.ExecuteDataset("SELECT * FROM tblLicenses");
        }
    }
}

using System;
using System.Data;

namespace LS
{
    /// <summary>
    /// SQL Server licence compliance of the older licence page (Software/licenses/
    /// licensecalcSQL.aspx): the servers per licence type with the licences purchased, in use
    /// and missing. The purchase and compliance tables behind it are not part of this database
    /// (the tree holds no SQL that reads them), so each call says so instead of guessing them.
    /// </summary>
    public static class Software
    {
        private const string Missing = "SQL Server licence compliance needs the licence purchase tables, which this database does not have.";

        public static DataTable GetSQLServerLicenseCompliance(bool onlyMissing)
        {
            throw new NotSupportedException(Missing);
        }

        public static DataTable GetLicenseTypes(int softwareType, bool includeEmpty)
        {
            throw new NotSupportedException(Missing);
        }

        public static DataTable GetSQLServersMissingLicense()
        {
            throw new NotSupportedException(Missing);
        }
    }
}

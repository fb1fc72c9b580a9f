using System;

namespace PrineMex.Utilities.Sql
{
    /// <summary>
    /// SQL Server helpers.
    /// </summary>
    public static class SqlUtils
    {
        /// <summary>
        /// The product name of a SQL Server version number such as "15.0.2000.5" (major version
        /// 15 gives "SQL Server 2019"); an unknown or unreadable version is returned as it is.
        /// </summary>
        public static string GetSqlServerVersion(string versionFull)
        {
            if (string.IsNullOrWhiteSpace(versionFull))
            {
                return string.Empty;
            }

            string majorText = versionFull.Trim().Split('.')[0];
            if (!int.TryParse(majorText, out int major))
            {
                return versionFull;
            }

            switch (major)
            {
                case 9: return "SQL Server 2005";
                case 10: return versionFull.StartsWith("10.5", StringComparison.Ordinal) ? "SQL Server 2008 R2" : "SQL Server 2008";
                case 11: return "SQL Server 2012";
                case 12: return "SQL Server 2014";
                case 13: return "SQL Server 2016";
                case 14: return "SQL Server 2017";
                case 15: return "SQL Server 2019";
                case 16: return "SQL Server 2022";
                default: return versionFull;
            }
        }
    }
}

using System;
using System.Data;
using System.Globalization;
using LS.Models;

namespace LS.Controllers
{
    /// <summary>
    /// Facts about the console's database: its server, its size and the size of a table.
    /// </summary>
    public class DatabaseInfoController
    {
        /// <summary>
        /// SQL Server Express editions stop at 10 GB of data.
        /// </summary>
        private const decimal ExpressLimitMb = 10240;

        public string GetDatabaseServerName()
        {
            return DB.GetDataSource();
        }

        public DatabaseSizeInfo GetDatabaseSizeInfo()
        {
            var info = new DatabaseSizeInfo();
            DataTable size = DB.ExecuteDataset("SELECT SUM(CAST(FILEPROPERTY(name, 'SpaceUsed') AS bigint)) * 8 / 1024.0 AS UsedMb FROM sys.database_files WHERE type = 0");
            if (size.Rows.Count > 0 && size.Rows[0]["UsedMb"] != DBNull.Value)
            {
                info.Used = Math.Round(Convert.ToDecimal(size.Rows[0]["UsedMb"], CultureInfo.InvariantCulture), 2);
            }
            object edition = DB.ExecuteScalar("SELECT CAST(SERVERPROPERTY('EngineEdition') AS int)");
            // Engine edition 4 is Express.
            if (edition != null && edition != DBNull.Value && Convert.ToInt32(edition, CultureInfo.InvariantCulture) == 4)
            {
                info.Totalsize = ExpressLimitMb;
            }
            return info;
        }

        /// <summary>
        /// The space a table's data takes, as sp_spaceused reports it (e.g. "1024 KB").
        /// </summary>
        public string GetTableSizeInKb(string tableName)
        {
            DataTable used = DB.ExecuteDataset("EXEC sp_spaceused @objname", DB.NewDBParameter("@objname", tableName));
            return used.Rows.Count > 0 && used.Columns.Contains("data") ? Convert.ToString(used.Rows[0]["data"], CultureInfo.InvariantCulture) : "0 KB";
        }
    }
}

/*
 * Caches report definitions from cGetTsysReports, keyed by the report query string. Each row turns
 * the raw alert and export columns into the nested enums.
 */
using System.Data;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysReportsCache : CaseInsensitiveSimpleDataCache<TsysReportsCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            const string Procedure = "cGetTsysReports";
            return DB.Instance.ExecuteDataset(conn, Procedure);
        }

        protected override TsysReportsCachedRow CreateData(DataRow data)
        {
            return new TsysReportsCachedRow(data);
        }
    }

    /// <summary>
    /// Cache row of tsysreports table
    /// </summary>
    public class TsysReportsCachedRow : ICachedData<string>
    {
        /// <summary>
        /// Directory and Email are the two values used by the constructor. CSVattachment and Mail
        /// are aliases that share 0 and 1.
        /// </summary>
        public enum AlertTypes : int
        {
            Directory = 0,
            Email = 1,
            CSVattachment = Directory,
            Mail = Email,
        }

        /// <summary>
        /// Csv and CSV share 2, and Html and HTML share 3. Because the values repeat, Enum.ToString
        /// may return either name.
        /// </summary>
        public enum ExportTypes : int
        {
            Excel = 1,
            Csv = 2,
            Html = 3,
            CSV = Csv,
            HTML = Html,
        }

        public TsysReportsCachedRow(string reportQuery, int? exportType, bool? alertType, string title, bool? overwrite, bool? sendNow)
        {
            ID = reportQuery;
            // The bit column maps true to Email (1) and false to Directory (0). A null column
            // leaves AlertType null rather than giving it a default.
            AlertType = alertType.HasValue ? (AlertTypes) (alertType.Value ? 1 : 0) : default(AlertTypes?);
            // ExportType is a direct cast, so an unlisted number such as 4 is kept without error.
            ExportType = exportType.HasValue ? (ExportTypes) exportType.Value : default(ExportTypes?);
            Title = title.Trim();
            Overwrite = overwrite;
            SendNow = sendNow;
        }

        public TsysReportsCachedRow(DataRow row) : this(Utils.FixDbNull<string>(row["reportquery"]), Utils.FixDbNullNullableInt(row["exporttype"]), Utils.FixDbNull<bool?>(row["alerttype"]), Utils.FixDbNull<string>(row["reporttitle"]), Utils.FixDbNull<bool?>(row["overwrite"]), Utils.FixDbNull<bool?>(row["sendnow"])) { }

        public string ID { get; private set; } // ReportQuery

        public AlertTypes? AlertType { get; private set; } // eg 1 (Email), 0 (Directory)

        public ExportTypes? ExportType { get; private set; } // eg 2 (csv), 1 (xlsx), 3 (html)

        public bool? Overwrite { get; private set; }

        public string Title { get; private set; }

        public bool? SendNow { get; private set; }

    }
}

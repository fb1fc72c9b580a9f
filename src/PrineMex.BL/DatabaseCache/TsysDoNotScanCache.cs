/*
 * Caches the asset name patterns listed in tsysDoNotScan for this server and matches names against
 * them. Each row trims its assetName into the ID and turns it into a case-insensitive regex
 * anchored at both ends. In that regex, * stands for any run of characters and _ for one
 * character. IsValid drops rows whose converted pattern Utils.IsRegexPatternValid rejects.
 */
using System.Data;
using System.Text.RegularExpressions;

using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysDoNotScanCache : CaseInsensitiveSimpleDataCache<TsysDoNotScanCachedRow>
    {
        private readonly IScanConfig scanConfig;

        public TsysDoNotScanCache(IScanConfig scanConfig)
        {
            this.scanConfig = scanConfig;
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysDoNotScan WHERE server = @server", DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
        }

        protected override TsysDoNotScanCachedRow CreateData(DataRow data)
        {
            return new TsysDoNotScanCachedRow(Utils.FixDbNull<string>(data["assetName"]));
        }

        /// <summary>
        /// A row whose converted wildcard pattern fails the regex check is logged and left out, so one bad
        /// entry does not stop the others from loading.
        /// </summary>
        protected override bool IsValid(TsysDoNotScanCachedRow data)
        {
            // The check applies the same conversion as the row constructor but leaves out the ^
            // and $ anchors.
            if (!Utils.IsRegexPatternValid(data.ID.Replace('_', '.').Replace("*", ".*")))
            {
                Logging.LogSection(LogSection.glbl, LogLevel.imp, "Invalid pattern in tsysDoNotScan: \"" + data.ID + "\" (skipping.)");
                return false;
            }
            else
                return true;
        }
    }

    public class TsysDoNotScanCachedRow : ICachedData<string>
    {
        private string id;
        private readonly string pattern;

        public TsysDoNotScanCachedRow(string assetName)
        {
            SetId(assetName.Trim());
            // Example: "web*" becomes "web.*" and then "^web.*$", which matches "WEB01"; "pc_1"
            // becomes "^pc.1$", which matches "PC-1". Other regex characters pass through
            // unescaped, and anchors already present are not added twice.
            pattern = ID.Replace('_', '.').Replace("*", ".*");

            if (!pattern.StartsWith("^"))
                pattern = "^" + pattern;

            if (!pattern.EndsWith("$"))
                pattern += "$";
        }

        #region ICachedData<string> Members

        public string ID
        {
            get
            {
                return id;
            }
        }

        private void SetId(string value)
        {
            id = value;
        }

        #endregion

        public bool IsMatch(string s)
        {
            return Regex.IsMatch(s, pattern, RegexOptions.IgnoreCase);
        }
    }
}

/*
 * Loads MAC blacklist patterns from the cgetTsysMacBlacklist procedure and turns each returned row
 * into an immutable row keyed by its integer ID. The three overrides are the hooks of
 * SimpleDataCache. LoadData fetches the table and CreateData maps one row. IsValid returns false
 * for a row whose pattern fails Utils.IsRegexPatternValid, after logging an alert that includes
 * the pattern text.
 */
using System.Data;
using PrineMex.IBL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysMacBlacklistCache : SimpleDataCache<int, ITsysMacBlacklistCachedRow>, ITsysMacBlacklistCache
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            const string Procedure = "cgetTsysMacBlacklist";
            return DB.Instance.ExecuteDataset(conn, Procedure);
        }

        protected override ITsysMacBlacklistCachedRow CreateData(DataRow data)
        {
            var id = Utils.FixDbNullInt(data["ID"]);
            var regex = Utils.FixDbNull<string>(data["regex"]);
            return new TsysMacBlacklistCachedRow(id, regex);
        }

        protected override bool IsValid(ITsysMacBlacklistCachedRow data)
        {
            if (!Utils.IsRegexPatternValid(data.Regex))
            {
                PrineMex.Utilities.Logging.Logging.LogSection(LogSection.Rules, LogLevel.Alert, "Invalid regex pattern for mac blacklist '" + data.Regex + "'. Skipping Mac Blacklist translation... ");
                return false;
            }
            return true;
        }
    }

    public class TsysMacBlacklistCachedRow : ITsysMacBlacklistCachedRow
    {
        public TsysMacBlacklistCachedRow(int id, string regex)
        {
            ID = id;
            // The pattern is stored upper-cased with the invariant culture, so "^00:1a" becomes
            // "^00:1A". This upper-cased form is also the one IsValid checks.
            Regex = regex.ToUpperInvariant();
        }

        public int ID { get; private set; }

        public string Regex { get; private set; }
    }
}

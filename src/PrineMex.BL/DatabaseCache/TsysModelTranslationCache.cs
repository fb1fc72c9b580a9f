/*
 * Caches model translation entries from cGetTsysModelTranslation, each pairing a regex pattern
 * with a name under an integer ID. CreateData reads the ID, regex and name columns by name. The
 * row stores the pattern exactly as read, with no case change, and IsValid checks it before the
 * row is accepted.
 */
using System.Data;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysModelTranslationCache : SimpleDataCache<int, TsysModelTranslationCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            const string Procedure = "cGetTsysModelTranslation";
            return DL.Infrastructure.DB.Instance.ExecuteDataset(conn, Procedure);
        }

        protected override TsysModelTranslationCachedRow CreateData(DataRow data)
        {
            int id = Utils.FixDbNullInt(data["ID"]);
            string regex = Utils.FixDbNull<string>(data["regex"]);
            string name = Utils.FixDbNull<string>(data["name"]);
            return new TsysModelTranslationCachedRow(id, regex, name);
        }

        protected override bool IsValid(TsysModelTranslationCachedRow data)
        {
            // A pattern that fails Utils.IsRegexPatternValid is logged as an alert under the Rules
            // section. The method then returns false, which marks the row invalid for the base
            // cache.
            if (!Utils.IsRegexPatternValid(data.Regex))
            {
                PrineMex.Utilities.Logging.Logging.LogSection(LogSection.Rules, LogLevel.Alert, "Invalid regex pattern for model translation '" + data.Regex + "'. Skipping model translation... ");
                return false;
            }
            return true;
        }
    }

    public class TsysModelTranslationCachedRow : ICachedData<int>
    {
        public TsysModelTranslationCachedRow(int id, string regex, string name)
        {
            ID = id;
            Regex = regex;
            Name = name;
        }

        public int ID { get; private set; }

        public string Regex { get; private set; }

        public string Name { get; private set; }
    }
}

/*
 * Caches manufacturer translation entries from cGetTsysManufacturerTranslation, each pairing a
 * regex pattern with a name under an integer ID. CreateData reads the row, and IsValid returns
 * false, after logging an alert, for any row whose pattern fails Utils.IsRegexPatternValid. The
 * pattern is kept exactly as read, with no case change.
 */
using System.Data;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Logging;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysManufacturerTranslationCache : SimpleDataCache<int, TsysManufacturerTranslationCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            const string Procedure = "cGetTsysManufacturerTranslation";
            return DL.Infrastructure.DB.Instance.ExecuteDataset(conn, Procedure);
        }

        protected override TsysManufacturerTranslationCachedRow CreateData(DataRow data)
        {
            // Columns are read by position, not by name: the first is the ID, the second the
            // pattern and the third the name. The procedure must keep returning its columns in
            // that order.
            int id = Utils.FixDbNullInt(data[0]);
            string regex = Utils.FixDbNull<string>(data[1]);
            string name = Utils.FixDbNull<string>(data[2]);

            return new TsysManufacturerTranslationCachedRow(id, regex, name);
        }

        protected override bool IsValid(TsysManufacturerTranslationCachedRow data)
        {
            if (!Utils.IsRegexPatternValid(data.Regex))
            {
                PrineMex.Utilities.Logging.Logging.LogSection(LogSection.Rules, LogLevel.Alert, "Invalid regex pattern for mac blacklist '" + data.Regex + "'. Skipping Mac Blacklist translation... ");
                return false;
            }
            return true;
        }
    }

    public class TsysManufacturerTranslationCachedRow : ICachedData<int>
    {
        public TsysManufacturerTranslationCachedRow(int id, string regex, string name)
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

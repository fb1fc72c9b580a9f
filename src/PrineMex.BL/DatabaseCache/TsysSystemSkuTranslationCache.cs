/*
 * Caches SKU translation rows keyed by int ID, each holding a regex pattern and a name read from
 * one query. IsValid checks each row's pattern with Utils.IsRegexPatternValid. It returns false
 * for a bad pattern and logs an error in the serverside section.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Logging;
using System.Data;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysSystemSkuTranslationCache : SimpleDataCache<int, TsysSystemSkuTranslationCachedRow>
    {
        public TsysSystemSkuTranslationCache():base()
        {
        }
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, cw.apq(-279180819));
        }

        protected override TsysSystemSkuTranslationCachedRow CreateData(DataRow data)
        {
            return new TsysSystemSkuTranslationCachedRow(
                Utils.FixDbNullInt(data["ID"]),
                Utils.FixDbNull<string>(data["Regex"]),
                Utils.FixDbNull<string>(data["Name"]));

        }

        protected override bool IsValid(TsysSystemSkuTranslationCachedRow data)
        {
            // The error message puts the bad pattern text between two fixed strings so the log
            // shows which row failed.
            if (!(Utils.IsRegexPatternValid(data.Regex)))
            {
                Logging.LogSection(LogSection.serverside, LogLevel.ERROR, cw.apq(-279180925) + data.Regex + cw.apq(-279151715));
                return false;
            }

            return true;
        }

    }

    public class TsysSystemSkuTranslationCachedRow : ICachedData<int>
    {
        public TsysSystemSkuTranslationCachedRow(int id, string regex, string name)
        {
            ID = id;
            Regex = regex;
            Name = name;
        }

        public int ID { get; }

        public string Regex { get; }

        public string Name { get; }
    }
}

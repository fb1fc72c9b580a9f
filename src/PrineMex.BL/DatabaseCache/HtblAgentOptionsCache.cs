/*
 * Fills a SimpleDataCache keyed by int with agent option rows. LoadData runs a fixed query through
 * DB.Instance on the caller's connection, CreateData turns each DataRow into an
 * HtblAgentOptionsCacheRow, and IsValid is the per-row check, which here accepts every row.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities;

namespace PrineMex.BL.DatabaseCache
{
    public class HtblAgentOptionsCache : SimpleDataCache<int, HtblAgentOptionsCacheRow>
    {
        public HtblAgentOptionsCache() { }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, STR.apq(-279165336));
        }

        /// <summary>
        /// The first two arguments read the same column, so the row's ID and Userid always hold the
        /// same value. The first boolean is passed unchanged as Active; the seven after it are
        /// negated, so a true in any of those columns becomes false in the matching Emailon… field,
        /// and the reverse.
        /// </summary>
        protected override HtblAgentOptionsCacheRow CreateData(DataRow data)
        {
            return new HtblAgentOptionsCacheRow(
                        Utils.FixDbNullInt(data[STR.apq(-279166689)]),
                        Utils.FixDbNullInt(data[STR.apq(-279166689)]),
                        Utils.FixDbNullInt(data[STR.apq(-279166718)]),
                        Utils.FixDbNullInt(data[STR.apq(-279166732)]),
                        Utils.FixDbNull<bool>(data[STR.apq(-279166747)]),
                        !Utils.FixDbNull<bool>(data[STR.apq(-279166744)]),
                        !Utils.FixDbNull<bool>(data[STR.apq(-279166782)]),
                        !Utils.FixDbNull<bool>(data[STR.apq(-279166791)]),
                        !Utils.FixDbNull<bool>(data[STR.apq(-279166817)]),
                        !Utils.FixDbNull<bool>(data[STR.apq(-279166858)]),
                        !Utils.FixDbNull<bool>(data[STR.apq(-279166880)]),
                        !Utils.FixDbNull<bool>(data[STR.apq(-279166886)]),
                        Utils.FixDbNull<string>(data[STR.apq(-279166926)]),
                        Utils.FixDbNull<string>(data[STR.apq(-279166938)]),
                        Utils.FixDbNull<string>(data[STR.apq(-279166933)]));
        }

        protected override bool IsValid(HtblAgentOptionsCacheRow data)
        {
            return true;
        }
    }
}

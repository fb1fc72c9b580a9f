/*
 * Loads rows from one database query into a case-insensitive cache of TsysSerialsCachedRow items,
 * turning each DataRow into a row object with database nulls mapped through Utils.FixDbNull. It
 * can also join the text forms of all cached rows into one string. Each row ends its own text with
 * a terminator, so the rows are joined with no separator.
 */
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Data;
using System.Linq;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysSerialsCache : CaseInsensitiveSimpleDataCache<TsysSerialsCachedRow>
    {
        public TsysSerialsCache():base()
        {
        }
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, cw.apq(-279179619));
        }

        protected override TsysSerialsCachedRow CreateData(DataRow data)
        {
            return new TsysSerialsCachedRow(
                Utils.FixDbNull<string>(data["ID"]),
                Utils.FixDbNull<string>(data["RegKey"]),
                Convert.ToInt32(Utils.FixDbNull<decimal>(data["SerialID"])),
                Utils.FixDbNull<string>(data["Value"]),
                Utils.FixDbNull<bool>(data["Variations"]));
        }

        public string CreateString()
        {
            // Rows come out in the order GetData yields them. An empty cache gives an empty
            // string.
            return string.Join(string.Empty,this.GetData().Select(p => p.CreateString()));
        }
    }

    public class TsysSerialsCachedRow : ICachedData<string>
    {
        public TsysSerialsCachedRow(string id, string regkey, int serialID, string value, bool variations)
        {
            ID = id;
            SerialID = serialID;
            RegKey = regkey;
            Value = value;
            Variations = variations;
        }

        public string ID { get; }

        public string RegKey { get; }

        public int SerialID { get; }

        public string Value { get; }

        public bool Variations { get; }

        public string CreateString()
        {
            // The same marker goes between fields, and a second marker ends the row. Both markers
            // are stripped from ID, RegKey and Value so those fields cannot add extra separators.
            // Replace is called on these three fields, so they must not be null. Variations maps
            // to one of two fixed strings.
            return ID.Replace(cw.apq(-279176661), string.Empty).Replace(cw.apq(-279176685), string.Empty) + cw.apq(-279176661) + RegKey.Replace(cw.apq(-279176661), string.Empty).Replace(cw.apq(-279176685), string.Empty) + cw.apq(-279176661) + SerialID.ToString() + cw.apq(-279176661) + Value.Replace(cw.apq(-279176661), string.Empty).Replace(cw.apq(-279176685), string.Empty) + cw.apq(-279176661) + (Variations ? cw.apq(-279180827) : cw.apq(-279180803)) + cw.apq(-279176685);
        }
    }
}

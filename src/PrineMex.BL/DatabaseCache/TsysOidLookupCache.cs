/*
 * Caches OID lookup entries from cgetTsysOidLookup, keyed by the OID string. Each entry gives an
 * asset type and a model name.
 */
using System.Data;
using PrineMex.IBL.DatabaseCache;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysOidLookupCache : CaseInsensitiveSimpleDataCache<TsysOidLookupCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            const string Procedure = "cgetTsysOidLookup";
            return DB.Instance.ExecuteDataset(conn, Procedure);
        }

        protected override TsysOidLookupCachedRow CreateData(DataRow data)
        {
            string oid = Utils.FixDbNull<string>(data["oid"]);
            int itemType = Utils.FixDbNullInt(data["itemType"]);
            // The name column is the one stored as Model.
            string model = Utils.FixDbNull<string>(data["name"]);
            return new TsysOidLookupCachedRow(oid, itemType, model);
        }
    }

    public class TsysOidLookupCachedRow : ICachedData<string>
    {
        public TsysOidLookupCachedRow(string oid, int itemType, string model)
        {
            ID = oid;
            // The integer is cast straight to AssetTypes. A C# enum cast accepts any int, so a
            // value with no matching member is kept as it is.
            ItemType = (AssetTypes)itemType;
            Model = model;
        }

        public string ID { get; private set; }

        public AssetTypes ItemType { get; private set; }

        public string Model { get; private set; }
    }
}

/*
 * Caches mail groups from cGetTsysMailGroups, keyed by the group name string. Each group's
 * semicolon-separated member list is parsed once, when the row is built.
 */
using System.Data;
using System.Linq;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysMailGroupsCache : CaseInsensitiveSimpleDataCache<TsysMailGroupsCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            const string Procedure = "cGetTsysMailGroups";
            return DB.Instance.ExecuteDataset(conn, Procedure);
        }

        protected override TsysMailGroupsCachedRow CreateData(DataRow data)
        {
            return new TsysMailGroupsCachedRow(data);
        }
    }

    public class TsysMailGroupsCachedRow : ICachedData<string>
    {
        public TsysMailGroupsCachedRow(string mailGroup, string members)
        {
            ID = mailGroup;
            // Members are split on ';', trimmed, and blank entries are dropped, so "ops; ;dev;"
            // gives two entries, "ops" and "dev". A null column gives an empty array rather than
            // null.
            Members = members == null ? new string[] { } : members.Split(';').Select(x => x.Trim()).Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
        }

        public TsysMailGroupsCachedRow(DataRow row) : this(Utils.FixDbNull<string>(row["mailgroup"]), Utils.FixDbNull<string>(row["members"])) { }

        public string ID { get; private set; }

        public string[] Members { get; private set; }
    }
}

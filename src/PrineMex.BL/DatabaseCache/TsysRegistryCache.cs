/*
 * Caches registry entries from cGetTsysRegistry and normalises each row's root key, path and value
 * when the row is built. The cache's CreateString joins the per-row strings from GetData with no
 * separator between them. It relies on each row's string ending in ScanConfigAltDirSep to mark
 * where one entry stops and the next begins.
 */
using System.Data;
using System.Linq;
using PrineMex.Utilities;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysRegistryCache : SimpleDataCache<int, TsysRegistryCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            const string Procedure = "cGetTsysRegistry";
            return DB.Instance.ExecuteDataset(conn, Procedure);
        }

        protected override TsysRegistryCachedRow CreateData(DataRow data)
        {
            int id = Utils.FixDbNullInt(data["ID"]);
            string rootkey = Utils.FixDbNull<string>(data["rootkey"]);
            string path = Utils.FixDbNull<string>(data["path"]);
            string value = Utils.FixDbNull<string>(data["value"]);
            return new TsysRegistryCachedRow(id, rootkey, path, value);
        }

        public string CreateString()
        {
            return string.Join(string.Empty, this.GetData().Select(x => x.CreateString()));
        }
    }

    public class TsysRegistryCachedRow : ICachedData<int>
    {
        public TsysRegistryCachedRow(int id, string rootkey, string path, string value)
        {
            ID = id;
            RootKey = rootkey.Trim();
            Value = value.Trim();
            // The five replacements run in order, each on the result of the one before, comparing
            // case-insensitively with an empty replacement. This cuts the listed hive and path
            // prefixes from the path before it is trimmed.
            path = path.ReplaceFirst("HKEY_LOCAL_MACHINE", string.Empty, System.StringComparison.InvariantCultureIgnoreCase);
            path = path.ReplaceFirst("HKLM", string.Empty, System.StringComparison.InvariantCultureIgnoreCase);
            path = path.ReplaceFirst("machine/", string.Empty, System.StringComparison.InvariantCultureIgnoreCase);
            path = path.ReplaceFirst("/machine", string.Empty, System.StringComparison.InvariantCultureIgnoreCase);
            path = path.ReplaceFirst("software/microsoft/windows/currentversion", string.Empty, System.StringComparison.InvariantCultureIgnoreCase);
            Path = path.Trim();
        }

        public int ID { get; private set; }

        public string Path { get; private set; }

        public string RootKey { get; private set; }

        public string Value { get; private set; }

        public string CreateString()
        {
            // Both separator strings are removed from each part, so no part can add extra
            // separators of its own. The parts are joined by ScanConfigDirSep and the record is
            // closed by ScanConfigAltDirSep. The result has the shape root key, DirSep, path,
            // DirSep, value, AltDirSep.
            return RootKey.Replace(ScanConfig.ScanConfigDirSep, string.Empty).Replace(ScanConfig.ScanConfigAltDirSep, string.Empty) +
                   ScanConfig.ScanConfigDirSep +
                   Path.Replace(ScanConfig.ScanConfigDirSep, string.Empty).Replace(ScanConfig.ScanConfigAltDirSep, string.Empty) +
                   ScanConfig.ScanConfigDirSep +
                   Value.Replace(ScanConfig.ScanConfigDirSep, string.Empty).Replace(ScanConfig.ScanConfigAltDirSep, string.Empty) +
                   ScanConfig.ScanConfigAltDirSep;
        }
    }
}

/*
 * Caches file paths from tsysFiles and can render them all as one string of folder-style entries.
 */
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    public class TsysFilesCache : SimpleDataCache<int, TsysFilesCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT id, path FROM tsysFiles");
        }

        protected override TsysFilesCachedRow CreateData(DataRow data)
        {
            return new TsysFilesCachedRow(
                    data["id"].FixDbNullInt(),
                    data["path"].FixDbNull<string>()
                );
        }

        /// <summary>
        /// Joins the rows' strings with no separator; since each ends with a backslash, rows
        /// "System32" and "Temp" give "System32\Temp\".
        /// </summary>
        public string CreateString()
        {
            return string.Join(string.Empty, GetData().Select(row => row.CreateString()));
        }
    }

    public class TsysFilesCachedRow : ICachedData<int>
    {
        public int ID { get; private set; }
        public string Path { get; private set; }

        public TsysFilesCachedRow(int id, string path)
        {
            ID = id;
            Path = path;
        }

        public string CreateString()
        {
            // Trims first, then drops the two bracketed tokens with a case-sensitive Replace and
            // appends a backslash, so " [[WINDOWS]]System32 " becomes "System32\".
            return string.Concat(Path.Trim().Replace("[[PROGRAMFILES32BIT]]", string.Empty).Replace("[[WINDOWS]]", string.Empty), "\\");
        }
    }
}

using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache
{
    /// <summary>
    /// Class that represents a cache of assetgroups
    /// </summary>
    public class TblAssetGroupsCache : SimpleDataCache<int, TblAssetGroupsCachedRow>
    {
        /// <summary>
        /// Constructor for this cache
        /// </summary>
        public TblAssetGroupsCache()
        {
        }

        /// <summary>
        /// We use this to load data from the database
        /// </summary>
        /// <param name="conn">The database connection used to load the data</param>
        /// <returns>A DataTable containing the data</returns>
        protected override DataTable LoadData(IDbConnection conn)
        {
            // The stored procedure defines the asset groups that are cached; each row is converted
            // by CreateData.
            return DB.Instance.ExecuteDataset(conn, "services_sel_tblassetgroups");
        }

        /// <summary>
        /// We use this to create the objects up front so they can be reused easily
        /// </summary>
        /// <param name="data">The datarow we're using to create the object</param>
        /// <returns>The object we will use in our data cache</returns>
        protected override TblAssetGroupsCachedRow CreateData(DataRow data)
        {
            // Null columns are converted by the FixDbNull helpers, so a null Dynamic value becomes
            // whatever that helper returns for bool.
            return new TblAssetGroupsCachedRow(Utils.FixDbNullInt(data["ID"]), Utils.FixDbNull<string>(data["Name"]), Utils.FixDbNull<bool>(data["Dynamic"]));
        }
    }

    /// <summary>
    /// Class that represents 1 cached assetgroup member
    /// </summary>
    public class TblAssetGroupsCachedRow : ICachedData<int>
    {
        private int _id;
        private string _name;
        private bool _isDynamic;

        /// <summary>
        /// Constructor for this assetgroup, which accepts all needed params
        /// </summary>
        /// <param name="id">The ID of the assetgroup</param>
        /// <param name="name">The name of the assetgroup</param>
        /// <param name="dynamic">Whether the assetgroup is dynamic</param>
        public TblAssetGroupsCachedRow(int id, string name, bool @dynamic)
        {
            // The values are assigned only here, so each row is immutable once it is built.
            SetId(id);
            SetName(name);
            SetDynamic(@dynamic);
        }

        /// <summary>
        /// The ID for the assetgroup
        /// </summary>
        public int ID => _id;

        private void SetId(int value)
        {
            _id = value;
        }

        /// <summary>
        /// The name
        /// </summary>
        public string Name => _name;

        private void SetName(string value)
        {
            _name = value;
        }

        /// <summary>
        /// Is it a dynamic assetgroup
        /// </summary>
        public bool Dynamic => _isDynamic;

        private void SetDynamic(bool value)
        {
            _isDynamic = value;
        }
    }
}

using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models;
using LS.Models.Citrix;

namespace LS.Controllers.Citrix
{
    /// <summary>
    /// The XenServer host behind an asset (_CitrixHosts, written by the scanning service) and the
    /// kinds of extra information scanned for hosts (Citrix_ExtraInfo).
    /// </summary>
    public static class CitrixHostController
    {
        private const string ExtraInfoTypeIcon = "XENServer_Host16.png";

        /// <summary>
        /// The host scanned as the given asset, or null.
        /// </summary>
        public static CitrixHost GetHostByAssetId(int assetId)
        {
            return ModelLoader.Load<CitrixHost>(DB.ExecuteDataset("SELECT HostId, PoolId, AssetId, Name FROM dbo._CitrixHosts WHERE AssetId = @assetId",
                DB.NewDBParameter("@assetId", assetId))).FirstOrDefault();
        }

        /// <summary>
        /// The kinds of extra information scanned for any host.
        /// </summary>
        public static List<CitrixHostExtraInfoType> GetExtraInfoTypes()
        {
            return DB.ExecuteDataset("SELECT DISTINCT Info_type_id FROM dbo.Citrix_ExtraInfo ORDER BY Info_type_id").Rows.Cast<DataRow>()
                .Select(row => new CitrixHostExtraInfoType
                {
                    InfoTypeId = row.Value<int>("Info_type_id"),
                    Name = "Extra info " + row.Value<int>("Info_type_id"),
                    ExtraInfoTypeIcon16 = ExtraInfoTypeIcon
                }).ToList();
        }

        public static string GetExtraInfoTypeIcon(int infoTypeId)
        {
            return ExtraInfoTypeIcon;
        }
    }
}

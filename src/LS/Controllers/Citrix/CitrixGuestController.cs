using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Models;
using LS.Models.Citrix;

namespace LS.Controllers.Citrix
{
    /// <summary>
    /// The XenServer guest behind an asset (assetbasicinfo.CitrixGuests, written by the scanning
    /// service), its appliance and the kinds of extra information scanned for guests.
    /// </summary>
    public static class CitrixGuestController
    {
        private const string ExtraInfoTypeIcon = "XENServer_Guest16.png";

        /// <summary>
        /// The guest scanned as the given asset, or null.
        /// </summary>
        public static CitrixGuest GetGuestByAssetId(int assetId)
        {
            return ModelLoader.Load<CitrixGuest>(DB.ExecuteDataset(@"SELECT GuestInstanceId AS GuestId, HostInstanceId AS HostId, AssetId, ApplianceId, Name,
    Description, Memory, CpuCount, State, PowerState, LastUpdated, StartTime
FROM assetbasicinfo.CitrixGuests WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId))).FirstOrDefault();
        }

        public static CitrixAppliance GetApplicanceByApplianceId(int applianceId)
        {
            return ModelLoader.Load<CitrixAppliance>(DB.ExecuteDataset("SELECT applianceId AS ApplianceId, name AS Name, description AS Description FROM tsysCitrixAppliance WHERE applianceId = @applianceId",
                DB.NewDBParameter("@applianceId", applianceId))).FirstOrDefault();
        }

        /// <summary>
        /// The kinds of extra information scanned for any guest.
        /// </summary>
        public static List<CitrixGuestExtraInfoType> GetExtraInfoTypes()
        {
            return DB.ExecuteDataset("SELECT infoTypeId, COUNT(DISTINCT infoKey) AS KeyCount FROM tsysCitrixGuestExtra GROUP BY infoTypeId ORDER BY infoTypeId").Rows.Cast<DataRow>()
                .Select(row => ToExtraInfoType(row.Value<int>("infoTypeId"), row.Value<int>("KeyCount"))).ToList();
        }

        /// <summary>
        /// The kind of extra information with the given id (as the section's subdet carries it),
        /// or null when the id is no number.
        /// </summary>
        public static CitrixGuestExtraInfoType GetExtraInfoType(string infoTypeId)
        {
            int id;
            if (!int.TryParse(infoTypeId, out id))
            {
                return null;
            }
            object keyCount = DB.ExecuteScalar("SELECT COUNT(DISTINCT infoKey) FROM tsysCitrixGuestExtra WHERE infoTypeId = @infoTypeId", DB.NewDBParameter("@infoTypeId", id));
            return ToExtraInfoType(id, keyCount == null || keyCount == System.DBNull.Value ? 0 : System.Convert.ToInt32(keyCount));
        }

        private static CitrixGuestExtraInfoType ToExtraInfoType(int infoTypeId, int keyCount)
        {
            return new CitrixGuestExtraInfoType
            {
                InfoTypeId = infoTypeId,
                Name = "Extra info " + infoTypeId,
                ExtraInfoTypeIcon16 = ExtraInfoTypeIcon,
                IsDictionary = keyCount > 1
            };
        }
    }
}

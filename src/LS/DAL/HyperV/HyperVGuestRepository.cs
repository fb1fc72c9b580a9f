using System.Data;
using LS.IDAL.HyperV;

namespace LS.DAL.HyperV
{
    /// <summary>
    /// Reads the Hyper-V guests the scanning service writes through its EF map of HyperVGuest
    /// (Ralvorix.HyperVGuests).
    /// </summary>
    public class HyperVGuestRepository : IHyperVGuestRepository
    {
        public DataTable GetHyperVGuestByGuestAssetId(int guestAssetId)
        {
            return DB.ExecuteDataset(@"SELECT Id, AssetId, GuestAssetId, Name, EnabledState, HealthState, Memory, InstanceId, LastChanged
FROM Ralvorix.HyperVGuests WHERE GuestAssetId = @guestAssetId ORDER BY LastChanged DESC", DB.NewDBParameter("@guestAssetId", guestAssetId));
        }
    }
}

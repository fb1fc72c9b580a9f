using System.Data;

namespace LS.IDAL.HyperV
{
    /// <summary>
    /// Reads the guests of Hyper-V hosts.
    /// </summary>
    public interface IHyperVGuestRepository
    {
        DataTable GetHyperVGuestByGuestAssetId(int guestAssetId);
    }
}

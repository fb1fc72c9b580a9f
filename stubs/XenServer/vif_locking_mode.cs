// Stands in for XenAPI.vif_locking_mode of the XenServer SDK for .NET (not served):
// the API enumeration "vif_locking_mode"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum vif_locking_mode
    {
        network_default,
        locked,
        unlocked,
        disabled,
        unknown
    }
}

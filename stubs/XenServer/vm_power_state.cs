// Stands in for XenAPI.vm_power_state of the XenServer SDK for .NET (not served):
// the API enumeration "vm_power_state"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum vm_power_state
    {
        Halted,
        Paused,
        Running,
        Suspended,
        unknown
    }
}

// Stands in for XenAPI.host_display of the XenServer SDK for .NET (not served):
// the API enumeration "host_display"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum host_display
    {
        enabled,
        disable_on_reboot,
        disabled,
        enable_on_reboot,
        unknown
    }
}

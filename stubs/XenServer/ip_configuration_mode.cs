// Stands in for XenAPI.ip_configuration_mode of the XenServer SDK for .NET (not served):
// the API enumeration "ip_configuration_mode"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum ip_configuration_mode
    {
        None,
        DHCP,
        Static,
        unknown
    }
}

// Stands in for XenAPI.ipv6_configuration_mode of the XenServer SDK for .NET (not served):
// the API enumeration "ipv6_configuration_mode"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum ipv6_configuration_mode
    {
        None,
        DHCP,
        Static,
        Autoconf,
        unknown
    }
}

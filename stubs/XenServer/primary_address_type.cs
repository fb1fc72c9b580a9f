// Stands in for XenAPI.primary_address_type of the XenServer SDK for .NET (not served):
// the API enumeration "primary_address_type"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum primary_address_type
    {
        IPv4,
        IPv6,
        unknown
    }
}

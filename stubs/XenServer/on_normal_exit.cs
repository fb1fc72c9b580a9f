// Stands in for XenAPI.on_normal_exit of the XenServer SDK for .NET (not served):
// the API enumeration "on_normal_exit"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum on_normal_exit
    {
        destroy,
        restart,
        unknown
    }
}

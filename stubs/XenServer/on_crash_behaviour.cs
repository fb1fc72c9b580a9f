// Stands in for XenAPI.on_crash_behaviour of the XenServer SDK for .NET (not served):
// the API enumeration "on_crash_behaviour"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum on_crash_behaviour
    {
        destroy,
        coredump_and_destroy,
        restart,
        coredump_and_restart,
        preserve,
        rename_restart,
        unknown
    }
}

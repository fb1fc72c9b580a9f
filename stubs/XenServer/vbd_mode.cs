// Stands in for XenAPI.vbd_mode of the XenServer SDK for .NET (not served):
// the API enumeration "vbd_mode"; "unknown" takes values this SDK version does not name.
namespace XenAPI
{
    public enum vbd_mode
    {
        RO,
        RW,
        unknown
    }
}
